using System;
using System.IO;
using System.Xml.Serialization;

namespace PelteDor.Core
{
	/// <summary>
	/// Keeps an object of type T in an XML file and reads it back.
	/// </summary>
	/// <typeparam name="T">The type of object to save and load.</typeparam>
	public static class XMLSerializer<T>
	{
		public static T Load(String fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}

		/// <summary>
		/// Writes the object over any file of that name.
		/// </summary>
		public static void Save(T obj, String fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				new XmlSerializer(typeof(T)).Serialize(stream, obj);
			}
		}
	}
}
