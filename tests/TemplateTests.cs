/*
 * Each test renders one attribute element with the OAVAttributeValuesWORIAttributeName template,
 * doing the host's steps as the example program does. The tests fix the expected XML. The names
 * are the Values prefix, the suffix setting and the element's Name, with text escaped. Title
 * appears only when the name resolves to a model Attribute. A missing domain raises
 * ApplicationException before anything is written. The factory matches the template name exactly,
 * case included.
 */
namespace OAVTemplates.Tests
{
	using System.IO;
	using System.Xml;
	using Xunit;

	using Artech.Architecture.Common.Objects;
	using Artech.Genexus.Common.Objects;
	using Artech.Packages.Patterns.Objects;
	using Artech.TemplateEngine;
	using PuntoExe.Patterns.PXOAV;

	public class TemplateTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so every test starts with an empty
		/// writer. The throwing tests read it afterwards to prove nothing was written.
		/// </summary>
		private StringWriter m_Writer = new StringWriter();

		// Does the engine's part for one attribute element, over a model with a domain Text, a
		// domain Number, Color based on Text and Loose based on none.
		private string Render(string element, string settings = "<Suffix Name=\"ValuesWORIAttributes\" Value=\"Val\"/>")
		{
			KBModel oModel = new KBModel();
			Domain oText = new Domain { Name = "Text" };
			oModel.Objects.Add(oText);
			oModel.Objects.Add(new Domain { Name = "Number" });
			// The description holds & and <, so the expected Title shows them escaped. Loose has
			// no DomainBasedOn, which feeds the domain-less case.
			oModel.Objects.Add(new Attribute { Name = "Color", Description = "Color & <shade>", DomainBasedOn = oText });
			oModel.Objects.Add(new Attribute { Name = "Loose" });
			// The default settings map ValuesWORIAttributes to Val, which gives the PrdVal start
			// of the expected names. Passing an empty string leaves Settings with no Suffix at
			// all.
			oModel.Objects.Add(new PXOAVSettings(Document("<Settings>" + settings + "</Settings>")));
			// The placeholder First makes the element under test the second Attribute, which is
			// what (//Attribute)[2] selects.
			PatternInstancePart oPart = new PatternInstancePart(Document("<Instance><Values AttributesPrefix=\"Prd\"><Attribute Name=\"First\"/>" + element + "</Values></Instance>"));

			ITemplateInterface oTemplate = (ITemplateInterface)TemplatesClassesFactory.GetTemplateInstance("OAVAttributeValuesWORIAttributeName");
			oTemplate.PropertiesObject["Instance"] = new PatternInstance { Model = oModel, PatternPart = oPart };
			oTemplate.PropertiesObject["Element"] = new PatternInstanceElement { InternalPath = "(//Attribute)[2]" };
			oTemplate.RenderCode(m_Writer);
			return m_Writer.ToString();
		}

		private static XmlDocument Document(string xml)
		{
			XmlDocument oDocument = new XmlDocument();
			oDocument.LoadXml(xml);
			return oDocument;
		}

		[Fact]
		public void AssignedAttributeGivesTitleAndItsBasedOnDomain()
		{
			// Color resolves to a model Attribute, so Title comes from its Description and
			// idBasedOn from its DomainBasedOn Text, even though the element names Number.
			Assert.Equal("<Object Type=\"Attribute\" Id=\"PrdValColor\" name=\"PrdValColor\" >\r\n\t<Properties>\r\n"
				+ "\t\t<Property><Name>Name</Name><Value>PrdValColor</Value></Property>\r\n"
				+ "\t\t<Property><Name>Title</Name><Value>Color &amp; &lt;shade&gt;</Value></Property>\r\n"
				+ "\t\t<Property><Name>idBasedOn</Name><Value>Domain:Text</Value></Property>\r\n"
				+ "\t\t<Property><Name>IsDefault</Name><Value>False</Value></Property>\r\n\t</Properties> \r\n</Object>\r\n",
				Render("<Attribute Name=\"Color\" Domain=\"Number\"/>"));
		}

		[Fact]
		public void DomainOnlyGivesNoTitleAndThatDomain()
		{
			// The XML source parses to the name S&M, which must come back escaped as S&amp;M. No
			// Attribute is named S&M, so there is no Title and the element's Number domain is
			// used.
			string sCode = Render("<Attribute Name=\"S&amp;M\" Domain=\"Number\"/>");
			Assert.Contains("Id=\"PrdValS&amp;M\" name=\"PrdValS&amp;M\"", sCode);
			Assert.Contains("<Value>PrdValS&amp;M</Value>", sCode);
			Assert.DoesNotContain("Title", sCode);
			Assert.Contains("Domain:Number", sCode);
		}

		[Fact]
		public void NoSuffixSettingLeavesThePrefixAlone()
		{
			// With no Suffix setting, the name is just Prd followed by Size.
			Assert.Contains("<Value>PrdSize</Value>", Render("<Attribute Name=\"Size\" Domain=\"Number\"/>", ""));
		}

		/// <summary>
		/// Weight is neither in the model nor given a Domain. Loose is in the model without
		/// DomainBasedOn, and the element's Number does not make up for that.
		/// </summary>
		[Theory]
		[InlineData("<Attribute Name=\"Weight\"/>")]
		[InlineData("<Attribute Name=\"Loose\" Domain=\"Number\"/>")]
		public void NoDomainThrowsAndWritesNothing(string element)
		{
			Assert.Throws<System.ApplicationException>(() => Render(element));
			Assert.Equal("", m_Writer.ToString());
		}

		[Fact]
		public void FactoryKnowsOnlyTheExactName()
		{
			// A lowercase spelling and an unknown name both give null, the case the example
			// program reports with exit code 1.
			Assert.IsType<OAVAttributeValuesWORIAttributeName>(TemplatesClassesFactory.GetTemplateInstance("OAVAttributeValuesWORIAttributeName"));
			Assert.Null(TemplatesClassesFactory.GetTemplateInstance("oavattributevaluesworiattributename"));
			Assert.Null(TemplatesClassesFactory.GetTemplateInstance("Other"));
		}
	}
}
