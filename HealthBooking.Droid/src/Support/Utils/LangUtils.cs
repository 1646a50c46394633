/*
 * Translates between short app codes and readable names for spoken languages and medical
 * specialties. It picks English or Portuguese wording from the device's current UI culture. Four
 * static dictionaries hold the data: two language tables keyed by two-letter lowercase codes and
 * two specialty tables keyed by three-letter uppercase codes, and each pair has the same keys in
 * the same order. Every public lookup first calls GetLanguageCode, then uses the Portuguese table
 * when it returns "pt" and the English table otherwise. Forward lookups index a dictionary by
 * code, while reverse lookups scan the values for an exact name, so a name converts back to a code
 * only under a culture whose table holds that exact text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace HealthBooking.Droid.Support.Utils
{
    /// <summary>
    /// The class keeps no per-call state. The four tables are built once by the static initializer
    /// the first time any member is used. A duplicate key added to any initializer throws during
    /// that first use, surfacing as a TypeInitializationException, and leaves every member of the
    /// class unusable.
    /// </summary>
    public static class LangUtils
    {
        /// <summary>
        /// English language names keyed by lowercase two-letter codes. The keys match those of
        /// languageDictionaryPT one for one, so a stored code can be shown in either language. A
        /// code added here but not there makes GetLanguageFromAppCode throw KeyNotFoundException on
        /// Portuguese devices. Some values contain a pipe, as in "Ndebele|North", and a reverse
        /// lookup must be given that exact text, pipe included.
        /// </summary>
        static Dictionary<string, string> languageDictionaryEN = new Dictionary<string, string>()
        {
            { "om","Oromo" } ,
            { "aa","Afar" } ,
            { "af","Afrikaans" } ,
            { "ak","Akan" } ,
            { "an","Aragonese" } ,
            { "ig","Igbo" } ,
            { "gn","Guarani" } ,
            { "ae","Avestan" } ,
            { "ay","Aymara" } ,
            { "az","Azerbaijani" } ,
            { "id","Indonesian" } ,
            { "ms","Malay" } ,
            { "bm","Bambara" } ,
            { "jv","Javanese" } ,
            { "su","Sundanese" } ,
            { "bi","Bislama" } ,
            { "bs","Bosnian" } ,
            { "br","Breton" } ,
            { "ca","Catalan" } ,
            { "ch","Chamorro" } ,
            { "ny","Chichewa" } ,
            { "sn","Shona" } ,
            { "co","Corsican" } ,
            { "cy","Welsh" } ,
            { "da","Danish" } ,
            { "se","Sami" } ,
            { "de","German" } ,
            { "nv","Navajo" } ,
            { "et","Estonian" } ,
            { "na","Nauru" } ,
            { "en","English" } ,
            { "es","Spanish" } ,
            { "eo","Esperanto" } ,
            { "eu","Basque" } ,
            { "ee","Ewe" } ,
            { "to","Tonga" } ,
            { "mg","Malagasy" } ,
            { "fr","French" } ,
            { "fy","Frisian" } ,
            { "ff","Fulah" } ,
            { "fo","Faroese" } ,
            { "ga","Irish" } ,
            { "gv","Manx" } ,
            { "sm","Samoan" } ,
            { "gl","Galician" } ,
            { "sq","Albanian" } ,
            { "gd","Gaelic" } ,
            { "ki","Kikuyu" } ,
            { "ha","Hausa" } ,
            { "ho","HiriMotu" } ,
            { "hr","Croatian" } ,
            { "io","Ido" } ,
            { "rw","Kinyarwanda" } ,
            { "rn","Rundi" } ,
            { "ia","Interlingua" } ,
            { "nd","Ndebele|North" } ,
            { "nr","Ndebele|South" } ,
            { "xh","Xhosa" } ,
            { "zu","Zulu" } ,
            { "it","Italian" } ,
            { "ik","Inupiaq" } ,
            { "pl","Polish" } ,
            { "mh","Marshallese" } ,
            { "kl","Greenlandic" } ,
            { "kr","Kanuri" } ,
            { "kw","Cornish" } ,
            { "kg","Kongo" } ,
            { "sw","Swahili" } ,
            { "ht","Haitian" } ,
            { "kj","Kuanyama" } ,
            { "ku","Kurdish" } ,
            { "la","Latin" } ,
            { "lv","Latvian" } ,
            { "lt","Lithuanian" } ,
            { "ro","Romanian" } ,
            { "li","Limburgan" } ,
            { "ln","Lingala" } ,
            { "lg","Ganda" } ,
            { "lb","Luxembourgish" } ,
            { "hu","Hungarian" } ,
            { "mt","Maltese" } ,
            { "nl","Dutch" } ,
            { "no","Norwegian" } ,
            { "nb","Norwegian|Bokmål" } ,
            { "nn","Norwegian|Nynorsk" } ,
            { "uz","Uzbek" } ,
            { "oc","Occitan" } ,
            { "ie","Interlingue" } ,
            { "hz","Herero" } ,
            { "ng","Ndonga" } ,
            { "pt","Portuguese" } ,
            { "ty","Tahitian" } ,
            { "rm","Romansh" } ,
            { "qu","Quechua" } ,
            { "sc","Sardinian" } ,
            { "za","Zhuang" } ,
            { "st","Sotho" } ,
            { "tn","Tswana" } ,
            { "ss","Swati" } ,
            { "sl","Slovenian" } ,
            { "sk","Slovak" } ,
            { "so","Somali" } ,
            { "fi","Finnish" } ,
            { "sv","Swedish" } ,
            { "mi","Maori" } ,
            { "vi","Vietnameset" } ,
            { "lu","Luba" } ,
            { "ve","Venda" } ,
            { "tw","Twi" } ,
            { "tk","Turkmen" } ,
            { "tr","Turkish" } ,
            { "ug","Uighur" } ,
            { "vo","Volapük" } ,
            { "fj","Fijian" } ,
            { "wa","walon" } ,
            { "tl","Wikang Tagalog" } ,
            { "wo","Walloon" } ,
            { "ts","Tsonga" } ,
            { "yo","Yoruba" } ,
            { "sg","Sango" } ,
            { "is","Icelandic" } ,
            { "cs","Czech" } ,
            { "el","Greek" } ,
            { "av","Avaric" } ,
            { "ab","Abkhazian" } ,
            { "ba","Bashkir" } ,
            { "be","Belarusian" } ,
            { "bg","Bulgarian" } ,
            { "os","Ossetian" } ,
            { "kv","Komi" } ,
            { "ky","Kirghiz" } ,
            { "mk","Macedonian" } ,
            { "mn","Mongolian" } ,
            { "ce","Chechen" } ,
            { "ru","Russian" } ,
            { "sr","Serbian" } ,
            { "tt","Tatar" } ,
            { "tg","Tajik" } ,
            { "uk","Ukrainian" } ,
            { "cv","Chuvash" } ,
            { "cu","Slavic|Old" } ,
            { "kk","Kazakh" } ,
            { "hy","Armenian" } ,
            { "yi","Yiddish" } ,
            { "he","Hebrew" } ,
            { "ur","Urdu" } ,
            { "ar","Arabic" } ,
            { "fa","Persian" } ,
            { "ps","Pushto" } ,
            { "ks","Kashmiri" } ,
            { "ne","Nepali" } ,
            { "pi","Pali" } ,
            { "bh","Bihari" } ,
            { "mr","Marathi" } ,
            { "sa","Sanskrit" } ,
            { "sd","Sindhi" } ,
            { "hi","Hindi" } ,
            { "as","Assamese" } ,
            { "bn","Bengali" } ,
            { "pa","Punjabi" } ,
            { "gu","Gujarati" } ,
            { "or","Oriya" } ,
            { "ta","Tamil" } ,
            { "te","Telugu" } ,
            { "kn","Kannada" } ,
            { "ml","Malayalam" } ,
            { "si","Sinhala" } ,
            { "th","Thai" } ,
            { "lo","Lao" } ,
            { "bo","Tibetan" } ,
            { "dz","Dzongkha" } ,
            { "my","Burmese" } ,
            { "ka","Georgian" } ,
            { "ti","Tigrinya" } ,
            { "am","Amharic" } ,
            { "iu","Inuktitut" } ,
            { "oj","Ojibwa" } ,
            { "cr","Cree" } ,
            { "km","Khmer" } ,
            { "zh","Chinese" } ,
            { "ja","Japanese" } ,
            { "ii","Nuosu" } ,
            { "ko","Korean" }
        };

        /// <summary>
        /// English specialty names keyed by three-letter uppercase codes, with the same key set as
        /// specialtiesDictionaryPT. The default dictionary comparer is ordinal and case-sensitive,
        /// so "car" does not find the "CAR" entry, and the indexer-based lookups below throw for
        /// it.
        /// </summary>
        static Dictionary<string, string> specialtiesDictionaryEN = new Dictionary<string, string>()
        {
            { "AEM","Accident and emergency medicine" },
            { "ALL","Allergology" },
            { "ANA","Anaesthetics" },
            { "BIH","Biological hematology" },
            { "CAR","Cardiology" },
            { "CHP","Child psychiatry" },
            { "CLB","Clinical biology" },
            { "CLC","Clinical chemistry" },
            { "CLN","Clinical neurophysiology" },
            { "CRS","Craniofacial surgery" },
            { "DEM","Dental; oral and maxillo-facial surgery" },
            { "DEV","Dermato - venerology" },
            { "DER","Dermatology" },
            { "END","Endocrinology" },
            { "GAE","Gastro - enterologic surgery" },
            { "GAS","Gastroenterology" },
            { "GEH","General hematology" },
            { "GEP","General Practice" },
            { "GES","General surgery" },
            { "GER","Geriatrics" },
            { "IMM","Immunology" },
            { "IND","Infectious diseases" },
            { "INM","Internal medicine" },
            { "LAM","Laboratory medicine" },
            { "MAF","Maxillo - facial surgery" },
            { "MIC","Microbiology" },
            { "NEP","Nephrology" },
            { "NER","Neuro - psychiatry" },
            { "NEU","Neurology" },
            { "NES","Neurosurgery" },
            { "NUC","Nuclear medicine" },
            { "OBS","Obstetrics and gynecology" },
            { "OCC","Occupational medicine" },
            { "OPH","Ophthalmology" },
            { "ORT","Orthopaedics" },
            { "OTO","Otorhinolaryngology" },
            { "PAE","Paediatric surgery" },
            { "PAD","Pediatrics" },
            { "PAT","Pathology" },
            { "PHA","Pharmacology" },
            { "PHY","Physical medicine and rehabilitation" },
            { "PLA","Plastic surgery" },
            { "POD","Podiatric Surgery" },
            { "PSY","Psychiatry" },
            { "PUB","Public health and Preventive Medicine" },
            { "RAO","Radiation Oncology" },
            { "RAD","Radiology" },
            { "RES","Respiratory medicine" },
            { "RHE","Rheumatology" },
            { "STO","Stomatology" },
            { "THO","Thoracic surgery" },
            { "TRO","Tropical medicine" },
            { "URO","Urology" },
            { "VAS","Vascular surgery" },
            { "VEN","Venereology" }
        };

        /// <summary>
        /// Portuguese counterpart of languageDictionaryEN, with the same keys. Some values are the
        /// same text as in the English table. For example, "nl" maps to "Dutch" in both, so a
        /// reverse lookup of "Dutch" gives "nl" whichever culture is active. A translated name such
        /// as "Alemão" resolves only on a Portuguese device.
        /// </summary>
        static Dictionary<string, string> languageDictionaryPT = new Dictionary<string, string>()
        {
            { "om","Oromo" } ,
            { "aa","Afar" } ,
            { "af","Afrikaans" } ,
            { "ak","Akan" } ,
            { "an","Aragonese" } ,
            { "ig","Igbo" } ,
            { "gn","Guarani" } ,
            { "ae","Avestan" } ,
            { "ay","Aymara" } ,
            { "az","Azerbaijano" } ,
            { "id","Indonesio" } ,
            { "ms","Malaio" } ,
            { "bm","Bambara" } ,
            { "jv","Javanês" } ,
            { "su","Sundanese" } ,
            { "bi","Bislama" } ,
            { "bs","Bosnian" } ,
            { "br","Breton" } ,
            { "ca","Catalão" } ,
            { "ch","Chamorro" } ,
            { "ny","Chichewa" } ,
            { "sn","Shona" } ,
            { "co","Córsega" } ,
            { "cy","Welsh" } ,
            { "da","Dinamarquês" } ,
            { "se","Sami" } ,
            { "de","Alemão" } ,
            { "nv","Navajo" } ,
            { "et","Estoniano" } ,
            { "na","Nauru" } ,
            { "en","Inglês" } ,
            { "es","Espanhol" } ,
            { "eo","Esperanto" } ,
            { "eu","Basque" } ,
            { "ee","Ewe" } ,
            { "to","Tonga" } ,
            { "mg","Malgaxe" } ,
            { "fr","Francês" } ,
            { "fy","Frisian" } ,
            { "ff","Fulah" } ,
            { "fo","Feroês" } ,
            { "ga","Irish" } ,
            { "gv","Manx" } ,
            { "sm","Samoan" } ,
            { "gl","Galego" } ,
            { "sq","Albanês" } ,
            { "gd","Gaélico" } ,
            { "ki","Kikuyu" } ,
            { "ha","Hausa" } ,
            { "ho","HiriMotu" } ,
            { "hr","Croata" } ,
            { "io","Gone" } ,
            { "rw","Kinyarwanda" } ,
            { "rn","Rundi" } ,
            { "ia","Interlingua" } ,
            { "nd","Ndebele|Norte" } ,
            { "nr","Ndebele|Sul" } ,
            { "xh","Xhosa" } ,
            { "zu","Zulu" } ,
            { "it","Italiano" } ,
            { "ik","Inupiaq" } ,
            { "pl","Polaco" } ,
            { "mh","Marshallese" } ,
            { "kl","Groenlândia" } ,
            { "kr","Kanuri" } ,
            { "kw","Córnico" } ,
            { "kg","Kongo" } ,
            { "sw","Swahili" } ,
            { "ht","Haitiano" } ,
            { "kj","Kuanyama" } ,
            { "ku","Curdo" } ,
            { "la","Latin" } ,
            { "lv","Letão" } ,
            { "lt","Lithuanian" } ,
            { "ro","Romanian" } ,
            { "li","Limburgan" } ,
            { "ln","Lingala" } ,
            { "lg","Ganda" } ,
            { "lb","Luxemburguês" } ,
            { "hu","Húngaro" } ,
            { "mt","Maltês" } ,
            { "nl","Dutch" } ,
            { "no","Norwegian" } ,
            { "nb","Norueguês|Bokmål" } ,
            { "nn","Norueguês|Nynorsk" } ,
            { "uz","Uzbeque" } ,
            { "oc","Occitan" } ,
            { "ie","Interlingue" } ,
            { "hz","Herero" } ,
            { "ng","Ndonga" } ,
            { "pt","Português" } ,
            { "ty","Tahitian" } ,
            { "rm","Romansh" } ,
            { "qu","Quechua" } ,
            { "sc","Sardenha" } ,
            { "za","Zhuang" } ,
            { "st","Sotho" } ,
            { "tn","Tswana" } ,
            { "ss","Swati" } ,
            { "sl","Slovenian" } ,
            { "sk","Slovak" } ,
            { "so","Somali" } ,
            { "fi","Finlandês" } ,
            { "sv","Sueco" } ,
            { "mi","Maori" } ,
            { "vi","Vietnameset" } ,
            { "lu","Luba" } ,
            { "ve","Sale" } ,
            { "tw","Twi" } ,
            { "tk","Turcomano" } ,
            { "tr","Turco" } ,
            { "ug","Uighur" } ,
            { "vo","Volapük" } ,
            { "fj","Fijian" } ,
            { "wa","walon" } ,
            { "tl","Wikang Tagalog" } ,
            { "wo","Walloon" } ,
            { "ts","Tsonga" } ,
            { "yo","Yoruba" } ,
            { "sg","Sango" } ,
            { "is","Icelandic" } ,
            { "cs","Czech" } ,
            { "el","Greek" } ,
            { "av","Avaric" } ,
            { "ab","Abkhazia" } ,
            { "ba","Bashkir" } ,
            { "be","Bielorrusso" } ,
            { "bg","Búlgaro" } ,
            { "os","Ossetian" } ,
            { "kv","Komi" } ,
            { "ky","Kirghiz" } ,
            { "mk","Macedônio" } ,
            { "mn","Mongol" } ,
            { "ce","Chechen" } ,
            { "ru","Russian" } ,
            { "sr","Sérvio" } ,
            { "tt","Tatar" } ,
            { "tg","Tajik" } ,
            { "uk","Ucraniano" } ,
            { "cv","Chuvash" } ,
            { "cu","Slavic|Old" } ,
            { "kk","Cazaque" } ,
            { "hy","Armenian" } ,
            { "yi","Yiddish" } ,
            { "he","Hebrew" } ,
            { "ur","Urdu" } ,
            { "ar","Arabic" } ,
            { "fa","Persa" } ,
            { "ps","Pushto" } ,
            { "ks","Caxemira" } ,
            { "ne","Nepali" } ,
            { "pi","Pali" } ,
            { "bh","Bihari" } ,
            { "mr","Marathi" } ,
            { "sa","Sanskrit" } ,
            { "sd","Sindhi" } ,
            { "hi","Hindi" } ,
            { "as","Assamese" } ,
            { "bn","Bengali" } ,
            { "pa","Punjabi" } ,
            { "gu","Gujarati" } ,
            { "or","Oriya" } ,
            { "ta","Tamil" } ,
            { "te","Telugu" } ,
            { "kn","Kannada" } ,
            { "ml","Malayalam" } ,
            { "si","Sinhala" } ,
            { "th","Thai" } ,
            { "lo","Lao" } ,
            { "bo","Tibetano" } ,
            { "dz","Dzongkha" } ,
            { "my","Birmanês" } ,
            { "ka","Georgian" } ,
            { "ti","Tigrinya" } ,
            { "am","Amárico" } ,
            { "iu","Inuktitut" } ,
            { "oj","Ojibwa" } ,
            { "cr","Cree" } ,
            { "km","Khmer" } ,
            { "zh","Chinese" } ,
            { "ja","Japonês" } ,
            { "ii","ꆈꌠ꒿Nuosu" } ,
            { "ko","Korean" }
        };

        /// <summary>
        /// Portuguese counterpart of specialtiesDictionaryEN, with identical keys. These values are
        /// what the Portuguese branches return and what GetSpecialtyAppCode matches against.
        /// Editing a value here therefore changes which previously shown names still convert back
        /// to a code.
        /// </summary>
        static Dictionary<string, string> specialtiesDictionaryPT = new Dictionary<string, string>
        {
            { "AEM","Acidentes e medicina de emergência" },
            { "ALL","Alergologia" },
            { "ANA","Anestesia" },
            { "BIH","Hematologia biológica" },
            { "CAR","Cardiologia" },
            { "CHP","Psiquiatria infantil" },
            { "CLB","Biologia clínica" },
            { "CLC","Química clínica" },
            { "CLN","Neurofisiologia clínica" },
            { "CRS","Cirurgia craniofacial" },
            { "DEM","Odontologia, cirurgia oral e maxilofacial" },
            { "DEV","Dermato-venerologia" },
            { "DER","Dermatologia" },
            { "END","Endocrinologia" },
            { "GAE","Cirurgia gastroenterológica" },
            { "GAS","Gastroenterologia" },
            { "GEH","Hematologia geral" },
            { "GEP","Medicina geral" },
            { "GES","Cirurgia geral" },
            { "GER","Geriatria" },
            { "IMM","Imunologia" },
            { "IND","Doenças infecciosas" },
            { "INM","Medicina interna" },
            { "LAM","Medicina de laboratório" },
            { "MAF","Cirurgia maxilo-facial" },
            { "MIC","Microbiologia" },
            { "NEP","Nefrologia" },
            { "NER","Neuro-psiquiatria" },
            { "NEU","Neurologia" },
            { "NES","Neurocirurgia" },
            { "NUC","Medicina nuclear" },
            { "OBS","Obstetrícia e ginecologia" },
            { "OCC","Medicina ocupacional" },
            { "OPH","Oftalmologia" },
            { "ORT","Ortopedia" },
            { "OTO","Otorrinolaringologia" },
            { "PAE","Cirurgia pediátrica" },
            { "PAD","Pediatria" },
            { "PAT","Patologia" },
            { "PHA","Farmacologia" },
            { "PHY","Medicina física e reabilitação" },
            { "PLA","Cirurgia plástica" },
            { "POD","Cirurgia Podiatrica" },
            { "PSY","Psiquiatria" },
            { "PUB","Saúde Pública e Medicina Preventiva" },
            { "RAO","Oncologia de radiação" },
            { "RAD","Radiologia" },
            { "RES","Remédio respiratório" },
            { "RHE","Reumatologia" },
            { "STO","Estomatologia" },
            { "THO","Cirurgia torácica" },
            { "TRO","Medicina tropical" },
            { "URO","Urologia" },
            { "VAS","Cirurgia vascular" },
            { "VEN","Venereologia" }
        };

        /// <summary>
        /// This result drives the branch in every other method. It reads
        /// CultureInfo.CurrentUICulture on each call instead of caching it, so a culture change
        /// takes effect on the next lookup. TwoLetterISOLanguageName gives a lowercase code such as
        /// "pt" for both pt-BR and pt-PT, and "iv" for the invariant culture, which then falls to
        /// the English default.
        /// </summary>
        public static string GetLanguageCode()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        /// <summary>
        /// Reverse lookup from a language name to its two-letter code. FirstOrDefault scans the
        /// chosen table one entry at a time and compares with string ==, which is exact and
        /// case-sensitive. When nothing matches, including for a null or empty argument, the
        /// default KeyValuePair comes back and its Key is null, so callers get null rather than an
        /// exception.
        /// </summary>
        public static string GetLanguageAppCode(string language)
        {
            // Example: with a de-DE UI culture the code is "de", so the default branch searches
            // the English names. "German" then gives "de", while "Alemão" gives null.
            switch (GetLanguageCode())
            {
                case "pt":
                    // If two entries ever shared a name, only the one met first in enumeration
                    // order would be returned.
                    return languageDictionaryPT.FirstOrDefault(x => x.Value == language).Key;
                case "en":
                    return languageDictionaryEN.FirstOrDefault(x => x.Value == language).Key;
                // The en case and the default case run the same code, so English is the fallback
                // for every culture other than pt.
                default:
                    return languageDictionaryEN.FirstOrDefault(x => x.Value == language).Key;
            }
        }

        /// <summary>
        /// Forward lookup from a two-letter code to its name in the current culture's table.
        /// </summary>
        public static string GetLanguageFromAppCode(string languageCode)
        {
            // Null and empty codes return an empty string without reaching the indexer. Otherwise
            // null would throw ArgumentNullException and "" would throw KeyNotFoundException.
            if (string.IsNullOrEmpty(languageCode))
            {
                return string.Empty;
            }

            // Any other code that is not a key, including an uppercase form such as "EN", throws
            // KeyNotFoundException. Example: "fr" returns "Francês" under a pt culture and
            // "French" under en or any other culture.
            switch (GetLanguageCode())
            {
                case "pt":
                    return languageDictionaryPT[languageCode];
                case "en":
                    return languageDictionaryEN[languageCode];
                default:
                    return languageDictionaryEN[languageCode];
            }
        }

        /// <summary>
        /// Takes a specialty display name and returns its three-letter code. For example,
        /// "Cardiologia" returns "CAR" on a Portuguese device but null on an English one.
        /// </summary>
        public static string GetSpecialtyAppCode(string specialty)
        {
            // Uses the same scan-and-default pattern as GetLanguageAppCode, so a null or unmatched
            // name yields null instead of throwing. On any culture other than pt, such as es, the
            // English names are searched.
            switch (GetLanguageCode())
            {
                case "pt":
                    return specialtiesDictionaryPT.FirstOrDefault(x => x.Value == specialty).Key;
                case "en":
                    return specialtiesDictionaryEN.FirstOrDefault(x => x.Value == specialty).Key;
                default:
                    return specialtiesDictionaryEN.FirstOrDefault(x => x.Value == specialty).Key;
            }
        }

        /// <summary>
        /// Forward lookup of a specialty name by code. A null code reaches the indexer and throws
        /// ArgumentNullException. Any code not in the table, including lowercase forms, throws
        /// KeyNotFoundException. Example: "GEP" gives "Medicina geral" under pt and "General
        /// Practice" under every other culture.
        /// </summary>
        public static string GetSpecialtyFromAppCode(string specialtyCode)
        {
            switch (GetLanguageCode())
            {
                case "pt":
                    return specialtiesDictionaryPT[specialtyCode];
                case "en":
                    return specialtiesDictionaryEN[specialtyCode];
                default:
                    return specialtiesDictionaryEN[specialtyCode];
            }
        }

        /// <summary>
        /// Maps each code to its name, returning a list with the same length and order as the
        /// input. An empty list returns an empty list, and a null list throws
        /// NullReferenceException at the Count check.
        /// </summary>
        public static List<string> GetSpecialtiesFromAppCodes(List<string> specialtyCodes)
        {
            var specialties = new List<string>();
            for (int i = 0; i < specialtyCodes.Count; i++)
            {
                // The culture is read again for every element. Each branch ends in continue, which
                // here moves to the next index just as break would.
                switch (GetLanguageCode())
                {
                    case "pt":
                        // An unknown or null code throws from the indexer and discards the names
                        // gathered so far, because the partly filled list is never returned.
                        // Example: ["CAR","URO"] on a pt device yields ["Cardiologia","Urologia"].
                        specialties.Add(specialtiesDictionaryPT[specialtyCodes[i]]);
                        continue;
                    case "en":
                        specialties.Add(specialtiesDictionaryEN[specialtyCodes[i]]);
                        continue;
                    default:
                        specialties.Add(specialtiesDictionaryEN[specialtyCodes[i]]);
                        continue;
                }
            }
            // The list is created fresh on each call, so callers can change it without touching
            // the shared tables.
            return specialties;
        }
    }
}
