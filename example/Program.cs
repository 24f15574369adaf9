/*
 * Domains are loaded before attributes because each attribute's DomainBasedOn is resolved by name
 * from the model as it is added. The settings and instance parts are copied out of the same file.
 * Standard output gets the rendered code and standard error gets the messages. The exit code is 1
 * only when the second argument names no template.
 */
#:project ../src/OAVTemplates.csproj
#:property Nullable=disable
// Does the host's part: builds the knowledge base from KBFILE, gets the template by name and
// renders each attribute element of the instance, as the host IDE's template engine would.
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.TemplateEngine;
using PuntoExe.Patterns.PXOAV;
using Attribute = Artech.Genexus.Common.Objects.Attribute;

XmlDocument oKB = new XmlDocument();
oKB.Load(args[0]);
KBModel oModel = new KBModel();
foreach (XmlElement oDomain in oKB.DocumentElement.SelectNodes("Domain"))
	oModel.Objects.Add(new Domain { Name = oDomain.GetAttribute("Name") });
foreach (XmlElement oAttribute in oKB.DocumentElement.SelectNodes("Attribute"))
	oModel.Objects.Add(new Attribute { Name = oAttribute.GetAttribute("Name"), Description = oAttribute.GetAttribute("Description"), DomainBasedOn = oModel.Get<Domain>(oAttribute.GetAttribute("Domain")) });
// PXOAVSettings is stored in the model under its fixed name, which is how PXOAVSettings.Get finds
// it again.
oModel.Objects.Add(new PXOAVSettings(Part(oKB, "Settings")));
PatternInstance oInstance = new PatternInstance { Model = oModel, PatternPart = new PatternInstancePart(Part(oKB, "Instance")) };

ITemplateInterface oTemplate = (ITemplateInterface)TemplatesClassesFactory.GetTemplateInstance(args[1]);
if (oTemplate == null)
{
	Console.Error.WriteLine("No template named " + args[1]);
	return 1;
}
// //Attribute counts matching elements anywhere in the instance part, not only under Values. The
// loop then picks them one-based in document order, e.g. a count of 3 gives (//Attribute)[1] to
// (//Attribute)[3]. The parentheses are needed: //Attribute[2] would instead pick every Attribute
// that is the second such child of its parent.
int nElements = oInstance.PatternPart.ToXmlDocument().SelectNodes("//Attribute").Count;
for (int i = 1; i <= nElements; i++)
{
	// The element path changes on every pass, so both properties are set again before each render.
	oTemplate.PropertiesObject["Instance"] = oInstance;
	oTemplate.PropertiesObject["Element"] = new PatternInstanceElement { InternalPath = "(//Attribute)[" + i + "]" };
	// An ApplicationException for one element is reported and the loop moves on to the next
	// element; other exceptions still end the run.
	try
	{
		oTemplate.RenderCode(Console.Out);
	}
	catch (ApplicationException e)
	{
		Console.Error.WriteLine(e.Message);
	}
}
return 0;

// The indexer takes the first child element of the root with that name. ImportNode deep-copies it
// because a node from one document cannot be appended to another directly.
static XmlDocument Part(XmlDocument kb, string name)
{
	XmlDocument oPart = new XmlDocument();
	oPart.AppendChild(oPart.ImportNode(kb.DocumentElement[name], true));
	return oPart;
}
