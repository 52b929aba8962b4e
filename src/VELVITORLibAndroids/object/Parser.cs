/*
 * Parser contract that turns an XmlElement, an XmlContext and an extra arg into an object.
 */
using System.Xml;

public interface Parser {
	object parse (XmlElement el, XmlContext context, object arg);

}
