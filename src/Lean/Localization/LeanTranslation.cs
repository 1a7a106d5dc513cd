using UnityEngine;

namespace Lean.Localization
{
	/// <summary>This class contains data about a translated speicifc phrase.</summary>
	[System.Serializable]
	public class LeanTranslation
	{
		/// <summary>The name of the language/culture of this translation.</summary>
		public string Language;

		/// <summary>The translated string.</summary>
		public string Text;

		/// <summary>This allows you to associate any <b>UnityEngine.Object</b> with this translation.</summary>
		public Object Object;
	}
}
