using UnityEngine;

namespace Lean.Localization
{
	/// <summary>This attribute allows you to select a phrase name from the string input in an inspector.</summary>
	public class LeanPhraseNameAttribute : PropertyAttribute
	{
		/// <summary>
		/// Marker attribute with no data; an inspector drawer reads it to offer phrase names.
		/// </summary>
		public LeanPhraseNameAttribute()
		{
		}
	}
}
