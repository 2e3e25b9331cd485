namespace ArabicSupport
{
	public class ArabicFixer
	{
		public static string Fix (string str)
		{
			return Fix(str, false, true);
		}
		//Add RTL parameter
		public static string Fix(string str, bool rtl)
		{
			// With rtl set, the whole string goes through Fix(str), which hides tashkeel and uses
			// Hindu numbers.
			if(rtl)
			{
				return Fix(str);
			}
			/*Detect the English part that do not need to be reversed */
			string[] sArr = str.Split(' ');
			string finalString = string.Empty;
			string restOfString = string.Empty;
			foreach(string currStr in sArr)
			{
				// A word counts as Latin when its middle character lowercases to a lowercase
				// letter (in "abc" that is 'b'). Arabic letters have no case, so Arabic words pile
				// up in restOfString.
				if(currStr.Length > 0 && char.IsLower(currStr.ToLower()[currStr.Length/2]))
				{
					// The pending run is fixed before the Latin word is appended, so word order is
					// kept. Every Latin word gets a trailing space.
					finalString += Fix(restOfString) + currStr + " ";
					restOfString = string.Empty;
				}
				else
				{
					restOfString += currStr + " ";
				}
			}
			if(restOfString != string.Empty)
			{
				finalString += Fix(restOfString);
			}
			return finalString;
		}
		/// <summary>
		/// Fucntion that Fix the word text
		/// </summary>
		/// <param name="str">The string that display the word </param>
		/// <param name="showTashkeel">Two values true for show tashkeel and false for hide it</param>
		/// <param name="useHinduNumbers">Two values true for use indian number and false for use arabic number</param>
		/// <returns></returns>
		public static string Fix (string str, bool showTashkeel, bool useHinduNumbers)
		{
			// Set to the global variable in the package
			ArabicFixerTool.showTashkeel = showTashkeel;
			// These are static settings shared by all callers, so they stay set for later calls.
			ArabicFixerTool.useHinduNumbers = useHinduNumbers;
			
			// To avoid an exception that may occur in uGUI
			if (str.Contains("\n")) {
				// Line breaks are unified first, so the split below catches every line.
				str = str.Replace("\n", System.Environment.NewLine);
			}
			
			// If the string contains a new line
			if (str.Contains(System.Environment.NewLine)) {
				// Split string into a string array using the new line as the splitter
				string[] splitter = new string[1] {System.Environment.NewLine};
				string[] strArr = str.Split(splitter, System.StringSplitOptions.None);
				
				// If the length of the splitted array is zero
				if (strArr.Length == 0) {
					return ArabicFixerTool.FixLine (str);
				}
				
				// If the length of the splitted array is one
				else if (strArr.Length == 1) {
					return ArabicFixerTool.FixLine (str);
				}
				
				// If the length of the splitted array is greater than one
				else {
					// Fix the first value in the array
					string fixedStr = ArabicFixerTool.FixLine (strArr[0]);
					
					// Fix other lines in the array
					for (int i = 1; i < strArr.Length; i++) {
						// Each line is fixed on its own, so joining never runs across a line
						// break.
						fixedStr += System.Environment.NewLine + ArabicFixerTool.FixLine (strArr[i]);
					}
					return fixedStr;
				}
			}
			
			// If the string does not contain a new line
			return ArabicFixerTool.FixLine (str);
		}
		
		public static string Fix (string str, bool showTashkeel, bool combineTashkeel, bool useHinduNumbers)
		{
			// This flag stays set after the call returns.
			ArabicFixerTool.combineTashkeel = combineTashkeel;

			return Fix(str, showTashkeel, useHinduNumbers);			
		}
	}
}
