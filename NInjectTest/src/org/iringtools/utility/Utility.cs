using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace org.iringtools.utility
{
  public static class Utility
  {
    /// <summary>
    /// Writes the stream's bytes to the file, then leaves the stream to be read again from its start.
    /// </summary>
    public static void WriteStream(Stream stream, string path)
    {
      CreateFolder(path);
      stream.Position = 0;
      using (FileStream file = File.Create(path))
      {
        stream.CopyTo(file);
      }
      stream.Position = 0;
    }

    /// <summary>
    /// Writes graph as XML, through the DataContractSerializer where useDataContractSerializer is
    /// true, else through the XmlSerializer.
    /// </summary>
    public static void Write<T>(T graph, string path, bool useDataContractSerializer)
    {
      CreateFolder(path);
      using (FileStream file = File.Create(path))
      {
        if (useDataContractSerializer)
        {
          new DataContractSerializer(typeof(T)).WriteObject(file, graph);
        }
        else
        {
          new XmlSerializer(typeof(T)).Serialize(file, graph);
        }
      }
    }

    private static void CreateFolder(string path)
    {
      string folder = Path.GetDirectoryName(path);
      if (!string.IsNullOrEmpty(folder))
      {
        Directory.CreateDirectory(folder);
      }
    }
  }
}
