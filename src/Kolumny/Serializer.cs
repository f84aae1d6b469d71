/*
 * Converts objects to and from XML with XmlSerializer, either through files or through in-memory
 * strings. The static file methods catch every exception and show it in a message box, so callers
 * never receive one. A failed file read returns default(T), and a failed write simply returns. The
 * instance string methods let exceptions propagate to the caller.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows;

namespace CAD_ZestawienieBlokow.Kolumny
{
	public class Serializer 
	{
		public static void SerializeObjectToXMLFile<T>(T ObjectToSerialize, string XmlFilename)
		{
			// A null or empty file name makes the call do nothing.
			if (XmlFilename != null && XmlFilename != "")
			{
				// The XML is built in memory first, so a failed serialization leaves the previous
				// file as it was; WriteAllBytes then replaces the whole file.
				MemoryStream stream = null;
				try
				{
					stream = new MemoryStream();
					XmlSerializer serializer = new XmlSerializer(typeof(T));
					serializer.Serialize(stream, ObjectToSerialize);
					File.WriteAllBytes(XmlFilename, stream.ToArray());
					stream.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.ToString(), "wyjątek", MessageBoxButton.OK);
				}
				finally
				{
					if (stream != null)
					{
						stream.Close();
					}
				}
			}
		}
		
		public static T DeserializeXMLFileToObject<T>(string XmlFilename)
		{
			T returnObject = default(T);

			if (string.IsNullOrEmpty(XmlFilename)) return default(T);

			StreamReader xmlStream = null;
			try
			{
				xmlStream = new StreamReader(XmlFilename);
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				returnObject = (T)serializer.Deserialize(xmlStream);
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.ToString(), "wyjątek", MessageBoxButton.OK);
			}
			finally
			{
				if (xmlStream != null) xmlStream.Close();
			}

			return returnObject;
		}
		public T Deserialize<T>(string input) where T : class
		{
			System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));

			using (System.IO.StringReader sr = new System.IO.StringReader(input))
			{
				return (T)ser.Deserialize(sr);
			}
		}

		public string Serialize<T>(T ObjectToSerialize)
		{
			// Uses the object's runtime type rather than T, so a derived instance is written with
			// its own members. A null object throws here.
			System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(ObjectToSerialize.GetType());

			using (StringWriter textWriter = new StringWriter())
			{
				xmlSerializer.Serialize(textWriter, ObjectToSerialize);
				return textWriter.ToString();
			}
		}
	}
}
