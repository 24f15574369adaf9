/*
 * These types give a template typed access to the knowledge-base model and to the XML of the
 * settings and instance parts. PXOAVSettings keeps the settings XML in the model as an object with
 * a fixed name. PXOAVInstance reads the instance part once at Load and turns an element path into
 * a wrapper such as AttributeElement, which resolves names against the model on each read.
 * GlobalOAVConfig keeps the settings document in a static, so FromXml must run before Config is
 * used; until then Config is null.
 */
namespace PuntoExe.Patterns.PXOAV
{
	using System.Xml;

	using Artech.Architecture.Common.Objects;
	using Artech.Packages.Patterns.Objects;
	using Artech.Genexus.Common.Objects;

	public class PXOAVSettings : KBObject
	{
		private const string SettingsName = "PXOAVSettings";
		private XmlDocument m_Document;

		public PXOAVSettings(XmlDocument document)
		{
			Name = SettingsName;
			m_Document = document;
		}

		public static PXOAVSettings Get(KBModel model)
		{
			return model.Get<PXOAVSettings>(SettingsName);
		}

		public XmlDocument ToXmlDocument()
		{
			return m_Document;
		}
	}

	public class PXOAVInstance
	{
		private KBModel m_Model;
		private XmlDocument m_Document;

		/// <summary>
		/// The instance root must have a Values child. If it does not, the indexer gives null and
		/// the ValuesElement constructor throws NullReferenceException.
		/// </summary>
		private PXOAVInstance(PatternInstance instance)
		{
			m_Model = instance.Model;
			m_Document = instance.PatternPart.ToXmlDocument();
			Values = new ValuesElement(m_Document.DocumentElement["Values"]);
		}

		public ValuesElement Values { get; }

		public static PXOAVInstance Load(PatternInstance instance)
		{
			return new PXOAVInstance(instance);
		}

		/// <summary>
		/// T needs a public constructor taking the model and the selected node, which Activator
		/// matches by run-time argument types. For example, (//Attribute)[2] picks the second
		/// Attribute element and fits AttributeElement's XmlElement parameter.
		/// </summary>
		public T GetElement<T>(PatternInstanceElement element)
		{
			return (T)Activator.CreateInstance(typeof(T), m_Model, m_Document.SelectSingleNode(element.InternalPath));
		}
	}

	public class ValuesElement
	{
		public ValuesElement(XmlElement element)
		{
			AttributesPrefix = element.GetAttribute("AttributesPrefix");
		}

		public string AttributesPrefix { get; }
	}

	public class AttributeElement
	{
		private KBModel m_Model;
		private XmlElement m_Element;

		public AttributeElement(KBModel model, XmlElement element)
		{
			m_Model = model;
			m_Element = element;
		}

		public string NameName
		{
			get
			{
				return m_Element.GetAttribute("Name");
			}
		}

		/// <summary>
		/// The lookup runs on every read; nothing is cached.
		/// </summary>
		public Attribute Name
		{
			get
			{
				return m_Model.Get<Attribute>(NameName);
			}
		}

		/// <summary>
		/// This comes from the element's own Domain attribute, not from the Attribute's
		/// DomainBasedOn, so the two can differ.
		/// </summary>
		public Domain Domain
		{
			get
			{
				return m_Model.Get<Domain>(m_Element.GetAttribute("Domain"));
			}
		}
	}

	public class DktOAVParameters
	{
		public DktOAVParameters(PXOAVInstance instance, XmlNode node)
		{
		}
	}
}

namespace PuntoExe.Patterns.PXOAV.Helpers
{
	using System.Xml;

	public class GlobalOAVConfig
	{
		private XmlDocument m_Document;

		public static GlobalOAVConfig Config { get; private set; }

		/// <summary>
		/// Each call replaces Config, so the settings of the last call win.
		/// </summary>
		public static void FromXml(PXOAVSettings settings)
		{
			Config = new GlobalOAVConfig();
			Config.m_Document = settings.ToXmlDocument();
		}

		/// <summary>
		/// The result is the prefix followed by the Value of the first Suffix child with that Name.
		/// When there is no match, the null concatenates as nothing. For example, prefix Prd with
		/// ValuesWORIAttributes mapped to Val gives PrdVal, and with no Suffix elements it gives
		/// Prd.
		/// </summary>
		public string Suffix(string name, string prefix)
		{
			XmlElement oSuffix = (XmlElement)m_Document.DocumentElement.SelectSingleNode("Suffix[@Name='" + name + "']");
			return prefix + oSuffix?.GetAttribute("Value");
		}
	}
}
