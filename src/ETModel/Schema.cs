/*
 * Defines the shape of Language.txt, which Main parses with JsonHelper into a LanguageGroup: a
 * list of language entries, each holding the texts for the lobby pages and the in-game pages.
 * Pages read their strings through LanguageHelper.Current by walking these nested properties, so a
 * missing section in the file leaves a null along that path.
 */
using System.Collections.Generic;

namespace ETModel
{
    //大厅页 ModePage
    /// <summary>
    /// HomePage
    /// </summary>
    namespace Language
    {
        /// <summary>
        /// Title and Tips are written into the home page's Title and Tips labels.
        /// </summary>
        public class HomePage
        {
            public string Title {get;set;}
            public string Tips {get;set;}
        }
        /// <summary>
        /// SettingPage
        /// </summary>
        public class SettingPage
        {
            /// <summary>
            /// Written into the settings page's Title label.
            /// </summary>
            public string Title {get;set;}
        }
        /// <summary>
        /// ModePage
        /// </summary>
        public class Normal
        {
            /// <summary>
            /// The mode-page texts for Normal: the button label and the tips line next to the best
            /// score.
            /// </summary>
            public string Text {get;set;}
            public string HighestTips {get;set;}
        }
        /// <summary>
        /// The same pair of texts for the Challenge button.
        /// </summary>
        public class Challenge
        {
            public string Text {get;set;}
            public string HighestTips {get;set;}
        }
        /// <summary>
        /// The Mission texts; ModePage writes only Text into its label.
        /// </summary>
        public class Mission
        {
            public string Text {get;set;}
            public string HighestTips {get;set;}
        }
        /// <summary>
        /// Groups the three mode texts under LanguageHelper.Current.LobbyCanvas.ModePage.
        /// </summary>
        public class ModePage
        {
            public Normal Normal {get;set;}
            public Challenge Challenge {get;set;}
            public Mission Mission {get;set;}
        }

        /// <summary>
        /// LobbyCanvas
        /// </summary>
        public class LobbyCanvas
        {
            /// <summary>
            /// One section for each lobby page component.
            /// </summary>
            public HomePage HomePage {get;set;}
            public ModePage ModePage {get;set;}
            public SettingPage SettingPage {get;set;}
        }


        //游戏 Playing
        public class ContinuePage
        {
            /// <summary>
            /// Texts of the continue dialog, which the pages shown here do not read.
            /// </summary>
            public string Title_Continue {get;set;}
            public string Title_GameOver {get;set;}
            public string Tips_Ads {get;set;}
            public string Tips_Cost {get;set;}
            public string Tips_NotEnough {get;set;}
            public string No_Text {get;set;}
            public string Yes_Text2 {get;set;}
        }

        public class GuidePage
        {
            /// <summary>
            /// Texts of the guide panel, which the pages shown here do not read.
            /// </summary>
            public string Tips1 {get;set;}
            public string Tips2 {get;set;}
        }

        public class SettlePage
        {
            /// <summary>
            /// SettlePage writes all four of these into its score tips and its two button labels.
            /// </summary>
            public string Tips_CurrentScore {get;set;}
            public string Tips_HighestScore {get;set;}
            public string No_Text {get;set;}
            public string Yes_Text {get;set;}
        }

        public class GameCanvas
        {
            public ContinuePage ContinuePage {get;set;}
            public GuidePage GuidePage {get;set;}
            public SettlePage SettlePage {get;set;}
        }
        

        /// <summary>
        /// Type must equal a SystemLanguage enum name, since lookups compare it with
        /// language.ToString(); Name is the label listed on the settings page and is also used to
        /// find the entry again when it is clicked.
        /// </summary>
        public class Language
        {
            //系统语言类型
            public string Type {get;set;}
            //语言的中文名称
            public string Name {get;set;}
            //大厅页
            public LobbyCanvas LobbyCanvas {get;set;}
            //游戏页
            public GameCanvas GameCanvas {get;set;}
        }

        public class LanguageGroup
        {
            /// <summary>
            /// The lookups in LanguageHelper search this list in order and take the first match.
            /// </summary>
            public List<Language> All {get;set;}
        }
    }
}
