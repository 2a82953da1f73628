using UnityEngine;

#if !(UNITY_EDITOR) && (UNITY_ANDROID || UNITY_IPHONE)
#endif

public class PreciseLocale
{
		private static PlatformBridge _platform;

		public PreciseLocale ()
		{
		}

		private class EditorBridge : PlatformBridge
		{
				public EditorBridge () {}

				public string GetRegion () { return "US"; }

				public string GetLanguage () { return "en"; }

				public string GetLanguageID () { return "en_US"; }

				public string GetCurrencyCode () { return "USD"; }
		
				public string GetCurrencySymbol () { return "$";}
		}

		private class PreciseLocaleAndroid : PlatformBridge
		{
				public PreciseLocaleAndroid () {}

				public string GetRegion ()
				{
						return "";
				}

				public string GetLanguage ()
				{
						return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				}
	
				public string GetLanguageID ()
				{
						return "";
				}

				public string GetCurrencyCode ()
				{
						return "";
				}
		
				public string GetCurrencySymbol ()
				{
						return "";
				}
		}
	
		private interface PlatformBridge
		{
				string GetRegion ();

				string GetLanguage ();

				string GetLanguageID ();
				
				string GetCurrencyCode ();

				string GetCurrencySymbol ();
		}

		private static PlatformBridge platform {
				get {
						if (_platform == null)
#if !(UNITY_EDITOR) && UNITY_ANDROID
								_platform = new PreciseLocaleAndroid ();
#else
								_platform = new EditorBridge ();
#endif
						return _platform;
				}
		}

		/// <summary>
		/// Returns the locale's country/region. For example: "US" or "GB".
		/// </summary>
		public static string GetRegion ()
		{
				return platform.GetRegion ();
		}

		/// <summary>
		/// Returns the locale's language ID. For example: "en_US".
		/// </summary>
		public static string GetLanguageID ()
		{
				return platform.GetLanguageID ();
		}

		/// <summary>
		/// Returns the locale's language. For example: "en" or "fr".
		/// </summary>
		public static string GetLanguage ()
		{
				return platform.GetLanguage ();
		}

		/// <summary>
		/// Returns the ISO international standard code format currency. For example: "USD".
		/// </summary>
		public static string GetCurrencyCode ()
		{
				return platform.GetCurrencyCode ();
		}

		/// <summary>
		/// Returns the currency's symbol. For example: "$" or "€", depending on the locale.
		/// </summary>
		public static string GetCurrencySymbol ()
		{
				return platform.GetCurrencySymbol ();
		}
}
