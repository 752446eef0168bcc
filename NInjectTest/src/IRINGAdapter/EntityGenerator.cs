/*
 * Builds the C# source of every table's entity class in one StringBuilder and writes it to
 * Model.cs in the given folder. The namespace is opened first and closed last. Each table gets, in
 * order: a class attribute, the key property with its id and generator attributes, one property
 * per column, then one property per relationship with attributes chosen by its cardinality. An
 * empty table list still writes a file that holds only the empty namespace.
 */
using System.IO;
using System.Linq;
using System.Text;

using org.iringtools.library;

namespace IRINGAdapter
{
  /// <summary>
  /// Writes the C# source of one entity class per table of a database dictionary, mapped with the
  /// NHibernate attributes in the shape of org.oblanex.iringtools.test.Customer.
  /// </summary>
  public class EntityGenerator
  {
    /// <summary>
    /// Every attribute is written fully qualified, and every column type with a System. prefix, so
    /// the generated file needs no using directives.
    /// </summary>
    private const string Mapping = "NHibernate.Mapping.Attributes.";

    /// <summary>
    /// Nothing compiles the code here, so the compiler version and references go unused.
    /// </summary>
    public void Generate(DatabaseDictionary dbDictionary, string compilerVersion, string namespaceName,
      string[] references, string path)
    {
      StringBuilder code = new StringBuilder();
      // Doubled braces in a format string come out as single braces, so the namespace "n" gives
      // "namespace n", a newline and "{".
      code.AppendFormat("namespace {0}\n{{\n", namespaceName);

      foreach (Table table in dbDictionary.tables)
      {
        // A table without a key fails with a null reference at the first key member read below.
        Key key = table.key;
        // The class name joins the namespace, the entity name and the assembly name IRINGAdapter:
        // namespace "n" and entity "Person" give Name = "n.Person, IRINGAdapter".
        code.AppendFormat("  [{0}ClassAttribute(Name = \"{1}.{2}, IRINGAdapter\", Table = \"{3}\", Lazy = true)]\n",
          Mapping, namespaceName, table.entityName, table.tableName);
        code.AppendFormat("  public class {0}\n  {{\n", table.entityName);
        code.AppendFormat("    [{0}IdAttribute(0, Name = \"{1}\", Column = \"{2}\")]\n", Mapping, key.propertyName, key.columnName);
        // The KeyType member name is written as the generator class, so KeyType.identity gives
        // Class = "identity".
        code.AppendFormat("    [{0}GeneratorAttribute(1, Class = \"{1}\")]\n", Mapping, key.keyType);
        // A table with a foreign key must have a one-to-one relationship, or First throws
        // InvalidOperationException. The first such relationship is the one used.
        if (key.keyType == KeyType.foreign)
        {
          // The foreign key copies its value from the entity of the one-to-one relationship.
          code.AppendFormat("    [{0}ParamAttribute(2, Name = \"property\", Content = \"{1}\")]\n", Mapping,
            table.relationships.First(r => r.cardinality == Cardinality.OneToOne).propertyName);
        }
        // The ColumnType member name must match a System type, so ColumnType.Int32 gives
        // System.Int32. The properties are virtual so that the lazy classes can be proxied.
        code.AppendFormat("    public virtual System.{0} {1} {{ get; set; }}\n", key.columnType, key.propertyName);

        foreach (Column column in table.columns)
        {
          // A column that a many-to-one relationship writes is only read through its property.
          bool manyToOne = table.relationships.Any(r => r.cardinality == Cardinality.ManyToOne && r.columnName == column.columnName);
          // The placeholder {3} is empty unless manyToOne holds. Only a many-to-one relationship
          // on the same column counts: a one-to-many on that column adds nothing.
          code.AppendFormat("\n    [{0}PropertyAttribute(Name = \"{1}\", Column = \"{2}\"{3})]\n", Mapping,
            column.propertyName, column.columnName, manyToOne ? ", Insert = false, Update = false" : "");
          code.AppendFormat("    public virtual System.{0} {1} {{ get; set; }}\n", column.columnType, column.propertyName);
        }

        foreach (Relationship relationship in table.relationships)
        {
          // The related entity is named without its namespace, which works because every generated
          // class shares one namespace.
          string type = relationship.relatedEntityName;
          string className = namespaceName + "." + type + ", IRINGAdapter";
          code.Append("\n");
          switch (relationship.cardinality)
          {
            case Cardinality.OneToOne:
              // Constrained is written only when this table's own key is foreign. In that case the
              // related entity supplies the key value.
              code.AppendFormat("    [{0}OneToOneAttribute(Name = \"{1}\", Class = \"{2}\"{3})]\n", Mapping, relationship.propertyName,
                className, key.keyType == KeyType.foreign ? ", Constrained = true" : "");
              break;
            case Cardinality.OneToMany:
              // The prefix {0} appears twice, before SetAttribute and before CollectionLazy. The
              // positions 0, 1 and 2 order the set, key and one-to-many attributes.
              code.AppendFormat("    [{0}SetAttribute(0, Lazy = {0}CollectionLazy.True, Inverse = true, Cascade = \"all-delete-orphan\")]\n", Mapping);
              code.AppendFormat("    [{0}KeyAttribute(1, Column = \"{1}\")]\n", Mapping, relationship.columnName);
              code.AppendFormat("    [{0}OneToManyAttribute(2, Class = \"{1}\")]\n", Mapping, className);
              // Only the two collection cardinalities turn the property type into ISet of the
              // entity. One-to-one and many-to-one keep the plain entity type.
              type = "System.Collections.Generic.ISet<" + type + ">";
              break;
            case Cardinality.ManyToOne:
              code.AppendFormat("    [{0}ManyToOneAttribute(Column = \"{1}\")]\n", Mapping, relationship.columnName);
              break;
            case Cardinality.ManyToMany:
              code.AppendFormat("    [{0}SetAttribute(0, Table = \"{1}\", Lazy = {0}CollectionLazy.True)]\n", Mapping, relationship.joinTableName);
              code.AppendFormat("    [{0}KeyAttribute(1, Column = \"{1}\")]\n", Mapping, relationship.columnName);
              code.AppendFormat("    [{0}ManyToManyAttribute(2, Class = \"{1}\", Column = \"{2}\")]\n", Mapping, className,
                relationship.relatedColumnName);
              type = "System.Collections.Generic.ISet<" + type + ">";
              break;
          }
          // A cardinality outside the four cases gets no attribute but still gets a property of
          // the plain entity type.
          code.AppendFormat("    public virtual {0} {1} {{ get; set; }}\n", type, relationship.propertyName);
        }
        code.Append("  }\n\n");
      }

      code.Append("}\n");
      // File.WriteAllText replaces any earlier Model.cs. It throws if the folder does not exist.
      File.WriteAllText(path + @"\Model.cs", code.ToString());
    }
  }
}
