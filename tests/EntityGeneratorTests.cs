/*
 * Builds a four-table dictionary that covers each key type and each cardinality, and generates
 * Model.cs into a folder named generated under the working directory. The test then checks the
 * emitted attribute text with the common attribute prefix stripped.
 */
using System.Collections.Generic;
using System.IO;
using IRINGAdapter;
using org.iringtools.library;
using Xunit;

namespace Tests
{
  public class EntityGeneratorTests
  {
    /// <summary>
    /// Every table gets the same custId column and an Int32 key named Id, and its table name equals
    /// its entity name.
    /// </summary>
    private static Table Table(string entityName, KeyType keyType, params Relationship[] relationships)
    {
      Column custId = new Column { columnName = "custId", propertyName = "CustomerId", columnType = ColumnType.Int64 };
      return new Table { tableName = entityName, entityName = entityName, columns = new List<Column> { custId },
        key = new Key { columnName = "id", propertyName = "Id", columnType = ColumnType.Int32, keyType = keyType },
        relationships = new List<Relationship>(relationships) };
    }

    /// <summary>
    /// The property is named after the related entity, so a one-to-many on Order gives a property
    /// Order of type ISet&lt;Order&gt;. The join table and related column are fixed.
    /// </summary>
    private static Relationship Relationship(Cardinality cardinality, string entityName, string columnName = null)
    {
      return new Relationship { cardinality = cardinality, propertyName = entityName, relatedEntityName = entityName,
        columnName = columnName, joinTableName = "joined", relatedColumnName = "otherId" };
    }

    [Fact]
    public void EachKeyTypeAndCardinalityGivesItsMapping()
    {
      // Person is one-to-one with Customer and many-to-many with Group through personId. Customer
      // has a foreign key, a one-to-one back to Person and a one-to-many of Order on custId. Order
      // is many-to-one to Customer on custId.
      DatabaseDictionary dictionary = AdapterServiceTests.Dictionary(
        Table("Person", KeyType.identity, Relationship(Cardinality.OneToOne, "Customer"), Relationship(Cardinality.ManyToMany, "Group", "personId")),
        Table("Customer", KeyType.foreign, Relationship(Cardinality.OneToOne, "Person"), Relationship(Cardinality.OneToMany, "Order", "custId")),
        Table("Order", KeyType.native, Relationship(Cardinality.ManyToOne, "Customer", "custId")),
        Table("Group", KeyType.sequence));

      // The compiler version and references are passed but never used.
      new EntityGenerator().Generate(dictionary, "v3.5", "n", null, "generated");
      string code = File.ReadAllText(@"generated\Model.cs").Replace("NHibernate.Mapping.Attributes.", "");

      // Without a param attribute, each of these three generator attributes is followed directly
      // by the Id property.
      foreach (string keyType in new[] { "identity", "native", "sequence" })
      {
        Assert.Contains("[GeneratorAttribute(1, Class = \"" + keyType + "\")]\n    public virtual System.Int32 Id", code);
      }
      // Customer's foreign key takes its value through its first one-to-one relationship, which is
      // the one to Person.
      Assert.Contains("[GeneratorAttribute(1, Class = \"foreign\")]\n    [ParamAttribute(2, Name = \"property\", Content = \"Person\")]", code);
      Assert.Contains("[OneToOneAttribute(Name = \"Person\", Class = \"n.Person, IRINGAdapter\", Constrained = true)]", code);
      Assert.Contains("[OneToOneAttribute(Name = \"Customer\", Class = \"n.Customer, IRINGAdapter\")]", code);
      Assert.Contains("[KeyAttribute(1, Column = \"custId\")]\n    [OneToManyAttribute(2, Class = \"n.Order, IRINGAdapter\")]\n"
        + "    public virtual System.Collections.Generic.ISet<Order> Order", code);
      Assert.Contains("[SetAttribute(0, Table = \"joined\", Lazy = CollectionLazy.True)]\n    [KeyAttribute(1, Column = \"personId\")]\n"
        + "    [ManyToManyAttribute(2, Class = \"n.Group, IRINGAdapter\", Column = \"otherId\")]", code);
      Assert.Contains("[ManyToOneAttribute(Column = \"custId\")]\n    public virtual Customer Customer", code);
      // Only Order has a many-to-one relationship on custId. Customer's one-to-many on that column
      // adds nothing, so the marker appears once: splitting on it gives two pieces.
      Assert.Equal(1, code.Split("Insert = false, Update = false").Length - 1);
    }
  }
}
