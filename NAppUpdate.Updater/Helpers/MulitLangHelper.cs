/*
 * Loads one XAML string ResourceDictionary for each two-letter language code in a static table
 * that all instances share, then looks up strings by key. Building an instance, or calling Init,
 * fills the table. GetString reads from it and falls back to English when the culture's language
 * has no entry. UpdateUITitle reads the title using the current dispatcher thread's culture. Until
 * Init runs, every entry is null, so lookups return null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace NAppUpdate.Updater.Helpers
{
    public  class MulitLangHelper
    {
        private static Dictionary<string, ResourceDictionary> dic  =new Dictionary<string, ResourceDictionary>
        {
            { "en",null },
            { "bn",null },
            { "hi",null },
            { "ar",null }
        };

        private const string DEFAULT_LANG = "en";

        public MulitLangHelper()
        {
            Init();
        }

        public  void Init()
        {
            // The keys are copied with ToList so that writing dic[item] inside the loop does not
            // change the collection being enumerated.
            foreach (var item in dic.Keys.ToList())
            {
                var stream = Application.GetResourceStream(new Uri("../Resources/StringrResource." + item + ".xaml", UriKind.Relative));
                XamlReader xamlReader = new XamlReader();
                var r_dic = (ResourceDictionary)xamlReader.LoadAsync(stream.Stream);

                dic[item] = r_dic;
            }
        }

        public  static string GetString(string key, CultureInfo cultureInfo)
        {
            if(cultureInfo==null)
            {
                cultureInfo = Thread.CurrentThread.CurrentCulture;
            }
            var twl_lang = cultureInfo.TwoLetterISOLanguageName;
            // For example, fr-FR gives fr, which is not a key, so the English dictionary is used
            // instead.
            if (!dic.ContainsKey(cultureInfo.TwoLetterISOLanguageName))
            {
                twl_lang = DEFAULT_LANG;
            }
            // The null-conditional returns null while the entry is still unloaded.
            return (string)dic[twl_lang]?[key];
        }

        public static string UpdateUITitle => GetString("UpdateUI_Title",Dispatcher.CurrentDispatcher.Thread.CurrentCulture);
    }
}
