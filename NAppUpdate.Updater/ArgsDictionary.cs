/*
 * Turns command-line arguments into an ordered name-to-value map. It accepts forms such as
 * -name=value, --name:value, or /name followed by a separate value argument, and strips one pair
 * of surrounding quotes from each value.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Wintellect.PowerCollections;

namespace NAppUpdate.Updater
{
	internal class ArgsDictionary : OrderedDictionary<string, string>
	{
		public ArgsDictionary(string[] args)
		{
			Parse(args);
		}

		public void Parse(params string[] args)
		{
			var regex = new Regex("^-{1,2}|^/|=|:", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			var regex2 = new Regex("^['\"]?(.*?)['\"]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			string strName = null;
			for (int n = 0; n < args.Length; n++)
			{
				// Splitting on a leading prefix and the first separator turns "-pipe=a:b" into "",
				// "pipe", "a:b". A bare "-pipe" gives two parts, and a plain value gives one.
				string[] strParts = regex.Split(args[n], 3);
				switch (strParts.Length)
				{
					case 1:
						if (strName != null)
						{
							this[strName] = regex2.Replace(strParts[0], "$1");
							strName = null;
						}
						break;
					case 2:
						Add(strParts[1], string.Empty);
						strName = strParts[1];
						break;
					case 3:
						//Matched a parameter (certain characters before the parameter name)
						Add(strParts[1], regex2.Replace(strParts[2], "$1"));
						strName = null;
						break;
				}
			}
		}
	}
}
