/*
 * Data contracts that describe a database to the adapter. A dictionary holds the provider, the
 * connection string and the tables. Each table names its entity, its key, its columns and its
 * relationships. All five types share one XML namespace, and only the members marked DataMember
 * are serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace org.iringtools.library
{
  /// <summary>
  /// Every type here uses this same contract namespace. A dictionary serialized with the
  /// DataContractSerializer therefore writes all of its nested elements in one namespace.
  /// </summary>
  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public class DatabaseDictionary
  {
    [DataMember]
    public Provider provider { get; set; }
    [DataMember]
    public string connectionString { get; set; }
    [DataMember]
    public List<Table> tables { get; set; }
  }

  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public class Table
  {
    [DataMember]
    public string tableName { get; set; }
    [DataMember]
    public string entityName { get; set; }
    [DataMember]
    public Key key { get; set; }
    [DataMember]
    public List<Column> columns { get; set; }
    [DataMember]
    public List<Relationship> relationships { get; set; }
  }

  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public class Column
  {
    [DataMember]
    public string columnName { get; set; }
    [DataMember]
    public string propertyName { get; set; }
    /// <summary>
    /// EntityGenerator writes this enum member name after "System.", so ColumnType.Int64 becomes
    /// System.Int64.
    /// </summary>
    [DataMember]
    public ColumnType columnType { get; set; }
  }

  /// <summary>
  /// A Key carries a column's name, property and type, plus the generator that produces its values.
  /// The base type Column is a data contract too, so the inherited members are serialized.
  /// </summary>
  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public class Key : Column
  {
    [DataMember]
    public KeyType keyType { get; set; }
  }

  /// <summary>
  /// columnName is the foreign key column; a many-to-many goes through joinTableName, whose
  /// relatedColumnName holds the related entity's key.
  /// </summary>
  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public class Relationship
  {
    [DataMember]
    public Cardinality cardinality { get; set; }
    [DataMember]
    public string propertyName { get; set; }
    [DataMember]
    public string relatedEntityName { get; set; }
    [DataMember]
    public string columnName { get; set; }
    [DataMember]
    public string joinTableName { get; set; }
    [DataMember]
    public string relatedColumnName { get; set; }
  }
}
