/*
 * Turns free text into ASCII names. replaceSonderzeichen maps umlauts and ß to one base letter
 * each. validateMapName builds a map name from letters, digits, underscore and space, rewriting
 * some characters and dropping the rest. It then shortens the result to MaxMapNameLength and
 * reports whether anything had to change. generateMapNameSuggestion first collapses "000" runs to
 * "T" and then hands over to validateMapName.
 */
using System.Text;
using System.Linq;
using System;

namespace dradevex
{
    public class NameValidator
    {
		public const int MaxMapNameLength = 25;
		
		/// <summary>
		/// Exactly one character is written per input character, so the length never changes. For
		/// example, "Größe" becomes "Grose".
		/// </summary>
		public static string replaceSonderzeichen(string name) 
		{
			StringBuilder neuerName = new StringBuilder();
			foreach(char c in name) 
			{
			    if (c == 'Ö') 
			        neuerName.Append('O');
			    else if (c == 'ö') 
			        neuerName.Append('o');
			    else if (c == 'Ü') 
			        neuerName.Append('U');
			    else if (c == 'ü') 
			        neuerName.Append('u');
			    else if (c == 'Ä') 
			        neuerName.Append('A');
			    else if (c == 'ä') 
			        neuerName.Append('a');
			    else if (c == 'ß') 
			        neuerName.Append('s');
			    else
			        neuerName.Append(c);
            }
			return neuerName.ToString();
		}

        public static bool generateMapNameSuggestion(string map_name, ref string adapted_map_name)
        {
            // ".000" is replaced before "000", so the dot goes with the zeros: "1.000 Karte"
            // becomes "1T Karte", not "1_T Karte". The returned bool reflects only
            // validateMapName's changes, so these T replacements alone still give true.
            map_name = map_name.Replace(".000", "T");
            map_name = map_name.Replace("000", "T");
            return validateMapName(map_name, ref adapted_map_name);
        }
        
        public static bool validateMapName(string map_name, ref string adapted_map_name) 
        {
            StringBuilder new_map_name = new StringBuilder();
            // Only umlauts, ß, dropped characters and each shortening step are counted. Spaces,
            // ':' to "zu" and '.' to '_' are not, so "a.b" yields "a_b" and true.
            int changes_counter = 0;

            // get all special chars out (change umlauts (ä..) manually)
            for (int i = 0; i < map_name.Length; i++)
            {
                if (map_name[i] == 'Ü')
                {
                    new_map_name.Append("Ue");
                    changes_counter++;
                }
                else if (map_name[i] == 'ü')
                {
                    new_map_name.Append("ue");
                    changes_counter++;
                }
                else if (map_name[i] == 'Ö')
                {
                    new_map_name.Append("Oe");
                    changes_counter++;
                }
                else if (map_name[i] == 'ö')
                {
                    new_map_name.Append("oe");
                    changes_counter++;
                }
                else if (map_name[i] == 'Ä')
                {
                    new_map_name.Append("Ae");
                    changes_counter++;
                }
                else if (map_name[i] == 'ä')
                {
                    new_map_name.Append("ae");
                    changes_counter++;
                }
                else if (map_name[i] == 'ß')
                {
                    new_map_name.Append("ss");
                    changes_counter++;
                }
                else if (map_name[i] == ' ')
                {
                    new_map_name.Append(" ");
                }
                else if (map_name[i] == ':')
                {
                    new_map_name.Append("zu");
                }
                else if (map_name[i] == '.')
                {
                    new_map_name.Append("_");
                }
                else
                {
                    // remove special chars
                    if (   ('A' <= map_name[i] && map_name[i] <= 'Z')
                        || ('a' <= map_name[i] && map_name[i] <= 'z')
                        || ('0' <= map_name[i] && map_name[i] <= '9')
                        || map_name[i] == '_'
                        )
                    {
                        new_map_name.Append(map_name[i]);
                    }
                    else
                    {
                        // don't add chars like  . + - , ' " 
                        changes_counter++;
                    }
                }
            }
           
            // change result string
            adapted_map_name = new_map_name.ToString();

            // The first cut keeps whole trailing words. For example, "Alpha Beta Gamma Delta
            // Epsilon" (30 chars) becomes "Beta Gamma Delta Epsilon" (24 chars).
            if (adapted_map_name.Length > MaxMapNameLength)
            {
                adapted_map_name = LimitStringLengthOnWord(adapted_map_name);
                changes_counter++;
            }
            // This is reached when the last word alone exceeds the limit. Its tail is kept: a
            // 30-char word starts at index 5, leaving 25 chars.
            if (adapted_map_name.Length > MaxMapNameLength)
            {
				int start_from = adapted_map_name.Length - MaxMapNameLength;
                adapted_map_name = adapted_map_name.Substring(start_from);
                changes_counter++;
            }
            // True means the name was already acceptable and the adapted name matches the input.
            return (changes_counter == 0) ? true : false;
        }

        static private string LimitStringLengthOnWord(string adapted_map_name)
        {
            // Runs of spaces collapse to one space. If the input is only spaces, no words remain
            // and Last() throws.
            var words = adapted_map_name.Split(new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries);
            var last_word = words.Last();
            // Words are prepended from the end until the next one would push the length past the
            // limit. The last word is always kept, even when it is over the limit itself.
            for (int i = words.Length - 2; i >= 0; i--)
            {
                var new_word = words[i];
                var req_length = last_word.Length + new_word.Length + 1; //1 for the space  
                if (req_length <= MaxMapNameLength)
                {
                    last_word = new_word + ' ' + last_word;
                }
                else
                {
                    break;
                }
            }
            return last_word;
        }
    }
}
