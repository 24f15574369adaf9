/*
 * Generates the XML definition of one attribute object for a pattern instance element. The
 * attribute's name is a configured suffix followed by the element's attribute name, and it is
 * based on a domain. The template keeps its inputs (Object, Part, Instance, Element) in a property
 * table. A caller sets Instance and Element, then calls RenderCode, which loads the pattern
 * instance and the global configuration before writing the XML to the writer. A factory maps a
 * template name to a new instance of this template, and returns null for any other name.
 */
namespace Artech.TemplateEngine
{
	#region Namespaces

	using System;
	using System.IO;
	using System.Xml;
	using System.Security;
	using System.ComponentModel;

	using Artech.Helper;
	using Artech.Architecture.Common.Objects;
	using Artech.Packages.Patterns.Objects;

	using PuntoExe.Patterns.PXOAV;
	using PuntoExe.Patterns.PXOAV.Helpers;
	using PuntoExe.Patterns.PXTools.Helper;
	using Artech.Genexus.Common.Objects;
	using Artech.Genexus.Common.Parts;
	using Artech.Genexus.Common.Types;

	#endregion
	
	#region OAVAttributeValuesWORIAttributeName
	[Serializable]
	public class OAVAttributeValuesWORIAttributeName : Template, ITemplateInterface,  ITemplateInfoInterface, IMainTemplateInterface
	{
		#region Properties
		/// <summary>
		/// Each instance starts with its own table holding the four property slots.
		/// CreateEmptyPropertiesTable or the PropertiesObject setter replaces it.
		/// </summary>
		protected PropertyTable m_Properties = CreatePropertiesTable();
		/// <summary>
		/// Always true, so this template is reported as a main template.
		/// </summary>
		public virtual bool IsMainTemplate
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// These four properties read and write static fields. Setting one on any instance
		/// therefore changes it for every instance.
		/// </summary>
		public virtual string DirectoryName
		{
			get
			{
				return myDirectoryName;
			}
			set
			{
				myDirectoryName = value;
			}
		}		
		public virtual string LanguageString
		{
			get
			{
				return myLanguageString;
			}
			set
			{
				myLanguageString = value;
			}
		}
		public virtual string Description
		{
			get
			{
				return myDescription;
			}
			set
			{
				myDescription = value;
			}
		}
		public virtual string TargetLanguage
		{
			get
			{
				return myTargetLanguage;
			}
			set
			{
				myTargetLanguage = value;
			}
		}

		public virtual PropertyTable PropertiesObject
		{
			get
			{
				return m_Properties;
			}
			set
			{
				m_Properties = value;
			}
		}
		
		/// <summary>
		/// Template Property Object.
		/// </summary>
		[ Description("") ]
		public virtual KBObject Object
		{
			get
			{
				// The typed properties read and write this table by key. After PropertiesObject or
				// CreateEmptyPropertiesTable swaps the table, they reflect the new table's values.
				return (KBObject)m_Properties["Object"]; 
			}
			set 
			{
				m_Properties["Object"] = value; 
			}
		}

		/// <summary>
		/// Template Property Part.
		/// </summary>
		[ Description("") ]
		public virtual KBObjectPart Part
		{
			get
			{
				return (KBObjectPart)m_Properties["Part"]; 
			}
			set 
			{
				m_Properties["Part"] = value; 
			}
		}

		/// <summary>
		/// Template Property Instance.
		/// </summary>
		[ Description("") ]
		public virtual PatternInstance Instance
		{
			get
			{
				return (PatternInstance)m_Properties["Instance"]; 
			}
			set 
			{
				m_Properties["Instance"] = value; 
			}
		}

		/// <summary>
		/// Template Property Element.
		/// </summary>
		[ Description("") ]
		public virtual PatternInstanceElement Element
		{
			get
			{
				return (PatternInstanceElement)m_Properties["Element"]; 
			}
			set 
			{
				m_Properties["Element"] = value; 
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Discards any stored Object, Part, Instance and Element, so Instance and Element must be
		/// set again before RenderCode.
		/// </summary>
		public virtual void CreateEmptyPropertiesTable() 
		{
			m_Properties = CreatePropertiesTable();
		}
		
		public virtual void RenderCode(System.IO.TextWriter writer)
		{
			// Instance must be set before this call, because Instance.Model and
			// Instance.PatternPart are dereferenced below.
			PXOAVInstance oPXOAVInstance = PXOAVInstance.Load(Instance);
			
			AttributeElement oAttributeElement = oPXOAVInstance.GetElement<AttributeElement>(Element);
			PXOAVSettings settings = PXOAVSettings.Get(Instance.Model);
			// Both configuration objects are loaded here, before the Suffix lookup below reads
			// GlobalOAVConfig.Config.
			GlobalOAVConfig.FromXml(settings);
			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());

			XmlDocument doc = Instance.PatternPart.ToXmlDocument();
			// Finds the element's own node in the instance XML by its internal path.
			// SelectSingleNode yields null when nothing matches.
			XmlNode node = doc.SelectSingleNode(Element.InternalPath);		

			// This repeats the configuration load above with the same settings document.
			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());
			DktOAVParameters parameters = new DktOAVParameters(oPXOAVInstance, node);

			string Prefix = oPXOAVInstance.Values.AttributesPrefix;
			string AttributeSuffix = GlobalOAVConfig.Config.Suffix("ValuesWORIAttributes", Prefix);
			string Name = AttributeSuffix  + oAttributeElement.NameName;
			// If the element refers to an attribute, that attribute's DomainBasedOn is used;
			// otherwise the element's own Domain is used. An attribute not based on a domain
			// therefore gives null here and raises the exception below.
			Domain Domain = (oAttributeElement.Name != null) ? oAttributeElement.Name.DomainBasedOn : oAttributeElement.Domain;  
			if (Domain == null)
				throw new ApplicationException("Attribute \"" + oAttributeElement.NameName + "\" must be defined Based on a Domain.");

			// Name, Title and Domain.Name are XML-escaped, so a character such as '&' or '<' in them
			// keeps the output well formed.
			base.Write(writer, "<Object Type=\"Attribute\" Id=\"");
			base.Write(writer, SecurityElement.Escape(Name));
			base.Write(writer, "\" name=\"");
			base.Write(writer, SecurityElement.Escape(Name));
			base.Write(writer, "\" >\r\n\t<Properties>\r\n\t\t<Property><Name>Name</Name><Value>");
			base.Write(writer, SecurityElement.Escape(Name));
			base.Write(writer, "</Value></Property>\r\n");
			// The Title property is written only when the element refers to an attribute, taking
			// that attribute's Description.
			if (oAttributeElement.Name != null)
			{
				base.Write(writer, "\t\t");
				base.Write(writer, "<Property><Name>Title</Name><Value>");
				base.Write(writer, SecurityElement.Escape(oAttributeElement.Name.Description));
				base.Write(writer, "</Value></Property>\r\n");
			}
			base.Write(writer, "\t\t");
			// The domain reference is written as "Domain:" followed by the domain name, and
			// IsDefault is always False.
			base.Write(writer, "<Property><Name>idBasedOn</Name><Value>Domain:");
			base.Write(writer, SecurityElement.Escape(Domain.Name));
			base.Write(writer, "</Value></Property>\r\n\t\t<Property><Name>IsDefault</Name><Value>False</Value></Property>\r\n\t</Properties> \r\n</Object>\r\n");
		}
		
		#endregion
		
		/// <summary>
		/// Does nothing.
		/// </summary>
		public virtual void DisposeDomain() 
		{
			return;
		}
		
		/// <summary>
		/// The spec names must match the keys used by the Object, Part, Instance and Element
		/// properties exactly, since those properties index the table by these strings.
		/// </summary>
		private static PropertyTable CreatePropertiesTable() 
		{
			PropertyTable oPropertyTable = new PropertyTable();
			
			PropertySpec oPropertySpec;
			
			oPropertySpec = new PropertySpec("Object", typeof(KBObject), "", "");
			oPropertyTable.Properties.Add(oPropertySpec);
			
			oPropertySpec = new PropertySpec("Part", typeof(KBObjectPart), "", "");
			oPropertyTable.Properties.Add(oPropertySpec);
			
			oPropertySpec = new PropertySpec("Instance", typeof(PatternInstance), "", "");
			oPropertyTable.Properties.Add(oPropertySpec);
			
			oPropertySpec = new PropertySpec("Element", typeof(PatternInstanceElement), "", "");
			oPropertyTable.Properties.Add(oPropertySpec);
			
			return oPropertyTable;
		}
		
		
		/// <summary>
		/// Static, so shared by every instance through the DirectoryName, LanguageString,
		/// Description and TargetLanguage properties.
		/// </summary>
		private static string myDirectoryName = @"P:\Patterns\PuntoExe\5.0\for XTilo\DktCompiler\PXOAV\";
		public static string myLanguageString = @"C#";
		public static string myDescription = @"";
		public static string myTargetLanguage = @"GX";
	}
	#endregion
}

namespace Artech.TemplateEngine
{
	#region TemplatesClassesFactory
	[Serializable]
	public class TemplatesClassesFactory
	{
		/// <summary>
		/// The private constructor leaves the static GetTemplateInstance as the only way to use
		/// this class.
		/// </summary>
		private TemplatesClassesFactory()
		{
		}
		
		/// <summary>
		/// The comparison is exact and case-sensitive, so "oavattributevaluesworiattributename"
		/// returns null.
		/// </summary>
		public static Template GetTemplateInstance(string templateName)
		{
			if (templateName == "OAVAttributeValuesWORIAttributeName")
			{
				return new OAVAttributeValuesWORIAttributeName();
			}
			return null;
		}		
	}
	#endregion
}
