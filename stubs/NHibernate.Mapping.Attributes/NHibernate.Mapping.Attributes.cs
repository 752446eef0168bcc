// A small working replacement for NHibernate.Mapping.Attributes, with only the attributes and members
// that NInjectTest uses: HbmSerializer writes the mapping document that the attributes describe.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace NHibernate.Mapping.Attributes
{
  /// <summary>
  /// Only True is defined here, whereas the library's CollectionLazy also has False and Extra.
  /// </summary>
  public enum CollectionLazy
  {
    True
  }

  /// <summary>
  /// A member's attributes are ordered by the position that each takes as its first argument.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
  public abstract class BaseAttribute : Attribute
  {
    public string Name { get; set; }
    public string Column { get; set; }
    public string Class { get; set; }
    public string Cascade { get; set; }
  }

  public class ClassAttribute : BaseAttribute
  {
    public string Table { get; set; }
    public bool Lazy { get; set; }
  }

  public class CompositeIdAttribute : BaseAttribute
  {
  }

  public class KeyPropertyAttribute : BaseAttribute
  {
    public KeyPropertyAttribute(int position) { }
  }

  public class PropertyAttribute : BaseAttribute
  {
    public bool Insert { get; set; }
    public bool Update { get; set; }
  }

  public class IdAttribute : BaseAttribute
  {
    public IdAttribute(int position) { }
  }

  public class GeneratorAttribute : BaseAttribute
  {
    public GeneratorAttribute(int position) { }
  }

  public class ParamAttribute : BaseAttribute
  {
    public ParamAttribute(int position) { }

    public string Content { get; set; }
  }

  public class OneToOneAttribute : BaseAttribute
  {
    public bool Constrained { get; set; }
  }

  public class SetAttribute : BaseAttribute
  {
    public SetAttribute(int position) { }

    public CollectionLazy Lazy { get; set; }
    public bool Inverse { get; set; }
  }

  public class KeyAttribute : BaseAttribute
  {
    public KeyAttribute(int position) { }
  }

  public class OneToManyAttribute : BaseAttribute
  {
    public OneToManyAttribute(int position) { }
  }

  public class ManyToOneAttribute : BaseAttribute
  {
  }

  public class HbmSerializer
  {
    public static readonly HbmSerializer Default = new HbmSerializer();

    private static readonly XNamespace hbm = "urn:nhibernate-mapping-2.2";

    // The element that each nested element of a member's mapping goes under.
    private static readonly Dictionary<string, string> parents = new Dictionary<string, string>
    {
      { "generator", "id" }, { "param", "generator" }, { "key-property", "composite-id" },
      { "key", "set" }, { "one-to-many", "set" }
    };

    /// <summary>
    /// Writes one hbm.xml document that maps every class of the assembly carrying ClassAttribute.
    /// </summary>
    public MemoryStream Serialize(Assembly assembly)
    {
      XElement mapping = new XElement(hbm + "hibernate-mapping");
      foreach (Type type in assembly.GetTypes())
      {
        CustomAttributeData classData = type.GetCustomAttributesData().FirstOrDefault(a => a.AttributeType == typeof(ClassAttribute));
        if (classData != null)
        {
          XElement element = Element(classData);
          element.Add(type.GetProperties().SelectMany(Members).OrderBy(e => !e.Name.LocalName.EndsWith("id")));
          mapping.Add(element);
        }
      }

      MemoryStream stream = new MemoryStream();
      new XDocument(mapping).Save(stream);
      stream.Position = 0;
      return stream;
    }

    private static List<XElement> Members(PropertyInfo member)
    {
      List<XElement> written = new List<XElement>();
      List<XElement> members = new List<XElement>();
      foreach (CustomAttributeData data in member.GetCustomAttributesData()
        .Where(a => a.AttributeType.IsSubclassOf(typeof(BaseAttribute)))
        .OrderBy(a => a.ConstructorArguments.Count > 0 ? (int)a.ConstructorArguments[0].Value : 0))
      {
        XElement element = Element(data);
        XElement parent = written.LastOrDefault(e => parents.GetValueOrDefault(element.Name.LocalName) == e.Name.LocalName);
        if (parent != null)
        {
          parent.Add(element);
        }
        else
        {
          if (element.Attribute("name") == null)
          {
            element.SetAttributeValue("name", member.Name);
          }
          members.Add(element);
        }
        written.Add(element);
      }
      return members;
    }

    /// <summary>
    /// Writes only the values that the attribute sets: KeyPropertyAttribute becomes key-property,
    /// each named argument an attribute of the element, and Content the element's text.
    /// </summary>
    private static XElement Element(CustomAttributeData data)
    {
      string name = Regex.Replace(data.AttributeType.Name.Replace("Attribute", ""), "(?<=.)([A-Z])", "-$1");
      XElement element = new XElement(hbm + name.ToLower());
      foreach (CustomAttributeNamedArgument argument in data.NamedArguments)
      {
        Type type = argument.TypedValue.ArgumentType;
        object value = argument.TypedValue.Value;
        string text = type.IsEnum ? Enum.GetName(type, value) : value.ToString();
        text = type == typeof(string) ? text : text.ToLower();
        if (argument.MemberName == "Content")
        {
          element.Value = text;
        }
        else
        {
          element.SetAttributeValue(argument.MemberName.ToLower(), text);
        }
      }
      return element;
    }
  }
}
