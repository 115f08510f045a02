/*
 * Decides whether a string contains any entry of a fixed, lowercase word list, for use as an
 * extension method on strings. Profane runs the private CheckProfane twice: once on the trimmed
 * text and once on the text passed through Extensions.RemoveWhitespace. CheckProfane lowercases
 * the text, pads it with a space on each side and looks for each list entry as a plain substring.
 * The spaces written into the entries decide how strictly each one must sit at a word edge.
 */
using System;
using System.Linq;

namespace PrinoZa.Repository
{
    public static class ProfanityFilter
    {
        /// <summary>
        /// Returns true as soon as either pass finds a match. Calling it on a null string throws a
        /// NullReferenceException from Trim.
        /// </summary>
        public static bool Profane(this string text)
        {
            string trim = text.Trim();

            if (CheckProfane(trim))
                return true;

            // The second pass starts from the original text rather than the trimmed copy. It
            // catches words split up by spacing, which the first pass cannot join.
            string removeWhitespace = Extensions.RemoveWhitespace(text);
            if (CheckProfane(removeWhitespace))
                return true;

            return false;
        }

        private static bool CheckProfane(string text)
        {
            // Padding with one space on each side lets entries that begin or end with a space
            // match at the very start or end of the input. Lowercasing uses the current culture,
            // and all the entries are already lowercase, so the match ignores case.
            string s = " " + text.ToLower() + " ";

            // A linear scan that stops at the first hit. The order of WordList changes only how
            // soon it returns, never the result.
            foreach (string word in WordList)
            {
                // Contains is an ordinal substring test, so an entry with no spaces also matches
                // inside longer words. For example, " ass " needs a space on both sides, so
                // "grass" does not match because the character before "ass" is 'r'.
                if (s.Contains(word))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Entries that begin and end with a space match only whole space-separated words. Entries
        /// with only a leading space match any word that starts with them. Entries with no spaces
        /// match anywhere, even across word joins. Because of this, a new entry's spacing decides
        /// how broadly it fires.
        /// </summary>
        private static readonly String[] WordList=new String[]
        {
        "&ss",
        "@rse",
        "@ss",
        "a$s",
        "arse-hole",
        "arseho",
        "ass-hole",
        "assho",
        "bad-arse",
        "bad-ass",
        "badarse",
        "badass",
        "damn",
        "dumb-arse" ,
        "dumb-ass" ,
        "dumbarse" ,
        "dumbass" ,
        "dyke" ,
        "fat-arse" ,
        "fat-ass" ,
        "fatarse" ,
        "fatass" ,
        "fuck" ,
        "jack-arse" ,
        "jack-ass" ,
        "jackarse" ,
        "jackass" ,
        "shit",
        " amcik ",
        " andskota ",
        " arschloch ",
        " arse",
        " ass ",
        " assram",
        " atouch",
        " ayir ",
        " bastard",
        " bewb",
        " bitch",
        " boiolas ",
        " bollock",
        " boob",
        " breast",
        " buceta ",
        " bullshit",
        " butt-pirate ",
        " cabron ",
        " cawk",
        " cazzo ",
        " chink ",
        " chraa ",
        " chuj ",
        " cipa ",
        " clit",
        " cock ",
        " cockbite",
        " cockburger ",
        " cockface ",
        " cockhead ",
        " cockjock",
        " cockknok",
        " cockmast",
        " cockmon",
        " cockmun",
        " cocknos",
        " cocknugg",
        " cocksmith ",
        " cocksmoker ",
        " cocksniff",
        " cocksuck",
        " cockwaffl",
        " cum ",
        " cunt",
        " dago ",
        " daygo ",
        " dego ",
        " derp ",
        " dick",
        " dike",
        " dildo ",
        " dink ",
        " dipwad ",
        " dirsa ",
        " dupa ",
        " dziwka ",
        " ejac",
        " ekrem",
        " ekto ",
        " enculer ",
        " faen ",
        " fag",
        " fanculo ",
        " fanny ",
        " fap ",
        " fcuk",
        " feces ",
        " feg ",
        " felch",
        " ficken ",
        " fitta ",
        " fitte ",
        " flikker ",
        " foreskin ",
        " fotze ",
        " fu(",
        " fuk",
        " futkretzn ",
        " fuxor ",
        " gangbang ",
        " gay",
        " godam",
        " goddam",
        " gook ",
        " guiena ",
        " handjob ",
        " haxor ",
        " helvete ",
        " herp ",
        " hoer",
        " honkey ",
        " hor ",
        " hore ",
        " huevon ",
        " hui ",
        " injun ",
        " jackass ",
        " jerk off ",
        " jerkoff ",
        " jism ",
        " jizz ",
        " kanker",
        " kawk ",
        " kickass ",
        " kike ",
        " klootzak ",
        " knulle ",
        " kraut ",
        " kuk ",
        " kuksuger ",
        " kunt ",
        " kurac ",
        " kurwa ",
        " kusi",
        " kyrpa",
        " lesbo ",
        " lmao ",
        " lmfao ",
        " mamhoon ",
        " masturbat",
        " merd",
        " mibun ",
        " mofo ",
        " monkleigh ",
        " motherfuck",
        " mouliewop ",
        " muie ",
        " mulkku ",
        " muschi ",
        " muthafuck",
        " nads ",
        " nazi",
        " nepesaurio ",
        " nigga",
        " nigger",
        " nizzle ",
        " nutsack ",
        " orospu ",
        " paska",
        " pee ",
        " peeing ",
        " pendejo ",
        " penis ",
        " perse ",
        " phuck",
        " picka ",
        " pierdol",
        " pillu",
        " pimmel ",
        " pimpis ",
        " piss",
        " pizda ",
        " poontsee ",
        " poop",
        " porn ",
        " preud ",
        " prick",
        " pron ",
        " pula ",
        " pule ",
        " pusse ",
        " pussies ",
        " pussy ",
        " pussys ",
        " puta ",
        " puto ",
        " qahbeh ",
        " queef",
        " queer",
        " qweef",
        " rautenberg ",
        " schaffer ",
        " scheiss",
        " schlampe ",
        " schmuck ",
        " scrotum ",
        " sharmuta ",
        " sharmute ",
        " shemale ",
        " shipal ",
        " shiz ",
        " skribz ",
        " skurwysyn ",
        " slut ",
        " smut ",
        " sphencter ",
        " spic ",
        " spierdalaj ",
        " splooge ",
        " suka ",
        " teet ",
        " teets ",
        " teez",
        " testicle",
        " tits ",
        " titt",
        " tosser ",
        " twat",
        " vagina",
        " viag",
        " vittu ",
        " votze ",
        " wank",
        " wetback",
        " whoar ",
        " whore ",
        " whoring ",
        " wichser ",
        " woose ",
        " wop",
        " wtf ",
        " yed ",
        " zabourah "        
        };
    }
}
