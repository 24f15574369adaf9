// A plain stand-in for the host IDE's template engine and knowledge base, and for the maker's
// shared tools library, which can't be had: only the members that the template calls.
namespace Artech.TemplateEngine
{
	using System.IO;
	using Artech.Helper;

	public class Template
	{
		protected void Write(TextWriter writer, string text)
		{
			writer.Write(text);
		}
	}

	public interface ITemplateInterface
	{
		PropertyTable PropertiesObject { get; }
		void RenderCode(TextWriter writer);
	}

	public interface ITemplateInfoInterface
	{
	}

	public interface IMainTemplateInterface
	{
	}
}

namespace Artech.Helper
{
	using System.Collections;
	using System.Collections.Generic;

	public class PropertySpec
	{
		public PropertySpec(string name, Type type, string category, string description)
		{
		}
	}

	public class PropertyTable
	{
		private Hashtable m_Values = new Hashtable();

		public List<PropertySpec> Properties { get; } = new List<PropertySpec>();

		public object this[string key]
		{
			get
			{
				return m_Values[key];
			}
			set
			{
				m_Values[key] = value;
			}
		}
	}
}

namespace Artech.Architecture.Common.Objects
{
	using System.Collections.Generic;
	using System.Linq;

	public class KBObject
	{
		public string Name { get; set; }
	}

	public class KBObjectPart
	{
	}

	public class KBModel
	{
		public List<KBObject> Objects { get; } = new List<KBObject>();

		public T Get<T>(string name) where T : KBObject
		{
			return Objects.OfType<T>().FirstOrDefault(o => o.Name == name);
		}
	}
}

namespace Artech.Packages.Patterns.Objects
{
	using System.Xml;
	using Artech.Architecture.Common.Objects;

	public class PatternInstance
	{
		public KBModel Model { get; set; }
		public PatternInstancePart PatternPart { get; set; }
	}

	public class PatternInstancePart
	{
		private XmlDocument m_Document;

		public PatternInstancePart(XmlDocument document)
		{
			m_Document = document;
		}

		public XmlDocument ToXmlDocument()
		{
			return m_Document;
		}
	}

	public class PatternInstanceElement
	{
		public string InternalPath { get; set; }
	}
}

namespace Artech.Genexus.Common.Objects
{
	using Artech.Architecture.Common.Objects;

	public class Domain : KBObject
	{
	}

	public class Attribute : KBObject
	{
		public string Description { get; set; }
		public Domain DomainBasedOn { get; set; }
	}
}

namespace Artech.Genexus.Common.Parts
{
}

namespace Artech.Genexus.Common.Types
{
}

namespace PuntoExe.Patterns.PXTools.Helper
{
	using System.Xml;

	public class GlobalConfigGeneral
	{
		public static void FromXml(XmlDocument document)
		{
		}
	}
}
