using System;
using System.Text.RegularExpressions;
using PelteDor.Core;
using System.Xml.Serialization;

namespace PelteDor.RegexBatchProcessor {
	/// <summary>
	/// The root element name is fixed so saved XML files keep loading under this name.
	/// </summary>
	[XmlRoot("RegexBatchSets")]
	public class RegexBatchSets : Collection<RegexBatchSet> {
	}

	[Serializable]
	public class RegexBatchSet {
		private string m_Name;
		private Collection<RegexBatchItem> m_BatchItems = new Collection<RegexBatchItem>();
		private object m_Meta;

		public string ProcessString(string input) {
			// Clone on a string returns the same instance, so this only assigns input; a null
			// input throws here before any rule runs.
			var processedString = (string)input.Clone();

			// With no items or none enabled, the input comes back unchanged.
			foreach(RegexBatchItem item in m_BatchItems) {
				if(item.Enabled) {
					// The regex is rebuilt and compiled on every call for each enabled rule, so
					// repeated calls pay compilation cost each time.
					var regex = new Regex(item.RegexPattern, RegexOptions.Compiled);
					// Each rule sees the output of the previous one, so reordering BatchItems can
					// change the result.
					processedString = regex.Replace(processedString, item.RegexReplacePattern);
				}
			}

			return processedString;
		}

		[XmlAttribute]
		public string Name {
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>
		/// The index of the RegexBatchItems in this collection also specifies
		/// the Order in which the replacements are carried out.
		/// </summary>
		public Collection<RegexBatchItem> BatchItems {
			get { return m_BatchItems; }
			set { m_BatchItems = value; }
		}

		/// <summary>
		/// This property can be used to store any data.
		/// </summary>
		public object Meta {
			get { return m_Meta; }
			set { m_Meta = value; }
		}
	}

	[Serializable]
	public class RegexBatchItem : PropertyChangedBase {
		// Need private members here, so that we don't stack overflow on calling getter/setter in property
		private string m_RegexPattern;
		private string m_RegexReplacePattern;
		private bool m_Enabled;

		public string RegexPattern {
			get { return m_RegexPattern; }
			set { SetProperty<string>("RegexPattern", ref m_RegexPattern, value); }
		}

		public string RegexReplacePattern {
			get { return m_RegexReplacePattern; }
			set { SetProperty<string>("RegexReplacePattern", ref m_RegexReplacePattern, value); }
		}

		public bool Enabled {
			get { return m_Enabled; }
			set { SetProperty<bool>("Enabled", ref m_Enabled, value); }
		}
	}
}
