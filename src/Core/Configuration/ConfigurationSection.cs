using System.IO;
using System.Xml;

namespace BrariVan.Core.Configuration
{
	/// <summary>
	/// A named section of the configuration file shipped beside the assembly.
	/// </summary>
	public sealed class ConfigurationSection
	{
		/// <summary>
		/// The configuration file's name.
		/// </summary>
		public const string FileName = "BrariVan.config.xml";

		private readonly XmlElement _element;

		private ConfigurationSection(XmlElement element)
		{
			_element = element;
		}

		/// <summary>
		/// Reads the section of that name from the configuration file.
		/// </summary>
		public static ConfigurationSection GetSection(string name)
		{
			XmlDocument document = new XmlDocument();
			document.Load(Path.Combine(Path.GetDirectoryName(typeof(ConfigurationSection).Assembly.Location), FileName));
			return new ConfigurationSection((XmlElement)document.SelectSingleNode("/Configuration/Section[@Name='" + name + "']"));
		}

		public ConfigurationParameter GetParameter(string name)
		{
			return new ConfigurationParameter((XmlElement)_element.SelectSingleNode("Parameter[@Name='" + name + "']"));
		}
	}

	/// <summary>
	/// A parameter of a configuration section, whose values are its attributes.
	/// </summary>
	public sealed class ConfigurationParameter
	{
		private readonly XmlElement _element;

		internal ConfigurationParameter(XmlElement element)
		{
			_element = element;
		}

		public XmlAttribute GetAttribute(string name)
		{
			return _element.GetAttributeNode(name);
		}
	}
}
