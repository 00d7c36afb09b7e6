#pragma warning disable 1591

namespace com.galvilix.cupmasterapp {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();  
        }
        public Resource()  {
        }
        
        public static void UpdateIdValues() {
        }
        
        public class Attribute {
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();  
            }
            
            private Attribute() {
            }
        }
        
        public class Drawable {
            
            // aapt resource value: 0x7f020000
            public const int background = 2130837504;
            
            // aapt resource value: 0x7f020001
            public const int circle = 2130837505;
            
            // aapt resource value: 0x7f020002
            public const int cupmaster_launcher = 2130837506;
            
            // aapt resource value: 0x7f020003
            public const int Icon = 2130837507;
            
            // aapt resource value: 0x7f020004
            public const int splash = 2130837508;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();  
            }
            
            private Drawable() {
            }
        }
        
        public class Id {
            
            // aapt resource value: 0x7f070020
            public const int action_save = 2131165216;
            
            // aapt resource value: 0x7f070001
            public const int activityDescription = 2131165185;
            
            // aapt resource value: 0x7f070000
            public const int activityPicture = 2131165184;
            
            // aapt resource value: 0x7f070011
            public const int challengedMatch = 2131165201;
            
            // aapt resource value: 0x7f070014
            public const int dateMatch = 2131165204;
            
            // aapt resource value: 0x7f070002
            public const int facebookWebView = 2131165186;
            
            // aapt resource value: 0x7f070004
            public const int friendName = 2131165188;
            
            // aapt resource value: 0x7f070003
            public const int friendPicture = 2131165187;
            
            // aapt resource value: 0x7f070013
            public const int friendsChallengedMatch = 2131165203;
            
            // aapt resource value: 0x7f07000f
            public const int imgTeamAwayMatch = 2131165199;
            
            // aapt resource value: 0x7f070009
            public const int imgTeamHomeMatch = 2131165193;
            
            // aapt resource value: 0x7f070006
            public const int leagueName = 2131165190;
            
            // aapt resource value: 0x7f070005
            public const int leaguePicture = 2131165189;
            
            // aapt resource value: 0x7f070017
            public const int nameTextView = 2131165207;
            
            // aapt resource value: 0x7f070008
            public const int pager_tab_strip = 2131165192;
            
            // aapt resource value: 0x7f070018
            public const int pointsTextView = 2131165208;
            
            // aapt resource value: 0x7f070015
            public const int positionTextView = 2131165205;
            
            // aapt resource value: 0x7f07000e
            public const int scoreAwayMatch = 2131165198;
            
            // aapt resource value: 0x7f07000b
            public const int scoreHomeMatch = 2131165195;
            
            // aapt resource value: 0x7f070016
            public const int scoreImageView = 2131165206;
            
            // aapt resource value: 0x7f07001e
            public const int scoreProfileAlmost = 2131165214;
            
            // aapt resource value: 0x7f07001f
            public const int scoreProfileMissed = 2131165215;
            
            // aapt resource value: 0x7f07001a
            public const int scoreProfileName = 2131165210;
            
            // aapt resource value: 0x7f070019
            public const int scoreProfilePicture = 2131165209;
            
            // aapt resource value: 0x7f07001c
            public const int scoreProfilePoints = 2131165212;
            
            // aapt resource value: 0x7f07001b
            public const int scoreProfilePosition = 2131165211;
            
            // aapt resource value: 0x7f07001d
            public const int scoreProfileSpotOn = 2131165213;
            
            // aapt resource value: 0x7f070010
            public const int teamAwayMatch = 2131165200;
            
            // aapt resource value: 0x7f07000a
            public const int teamHomeMatch = 2131165194;
            
            // aapt resource value: 0x7f07000d
            public const int teamScoreAwayMatch = 2131165197;
            
            // aapt resource value: 0x7f07000c
            public const int teamScoreHomeMatch = 2131165196;
            
            // aapt resource value: 0x7f070012
            public const int titleFriendsMatch = 2131165202;
            
            // aapt resource value: 0x7f070007
            public const int viewPager = 2131165191;
            
            // aapt resource value: 0x7f070021
            public const int matchTeamHomeIcon = 2131165217;
            
            // aapt resource value: 0x7f070022
            public const int matchTeamAwayIcon = 2131165218;
            
            // aapt resource value: 0x7f070023
            public const int matchTeamHomeName = 2131165219;
            
            // aapt resource value: 0x7f070024
            public const int matchTeamAwayName = 2131165220;
            
            // aapt resource value: 0x7f070025
            public const int matchTeamHomeScore = 2131165221;
            
            // aapt resource value: 0x7f070026
            public const int matchTeamAwayScore = 2131165222;
            
            // aapt resource value: 0x7f070027
            public const int matchDate = 2131165223;
            
            // aapt resource value: 0x7f070028
            public const int btnSaveBet = 2131165224;
            
            // aapt resource value: 0x7f070029
            public const int edtHome = 2131165225;
            
            // aapt resource value: 0x7f07002a
            public const int edtAway = 2131165226;
            
            // aapt resource value: 0x7f07002b
            public const int lblScoreHome = 2131165227;
            
            // aapt resource value: 0x7f07002c
            public const int lblScoreAway = 2131165228;
            
            // aapt resource value: 0x7f07002d
            public const int friendsChallengedGridview = 2131165229;
            
            // aapt resource value: 0x7f07002e
            public const int lblNotChallengedYet = 2131165230;
            
            // aapt resource value: 0x7f07002f
            public const int menu_save = 2131165231;
            
            // aapt resource value: 0x7f070030
            public const int webView1 = 2131165232;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();  
            }
            
            private Id() {
            }
        }
        
        public class Layout {
            
            // aapt resource value: 0x7f030000
            public const int ActivityItem = 2130903040;
            
            // aapt resource value: 0x7f030001
            public const int FacebookRequest = 2130903041;
            
            // aapt resource value: 0x7f030002
            public const int FriendItem = 2130903042;
            
            // aapt resource value: 0x7f030003
            public const int LeagueItem = 2130903043;
            
            // aapt resource value: 0x7f030004
            public const int Main = 2130903044;
            
            // aapt resource value: 0x7f030005
            public const int Match = 2130903045;
            
            // aapt resource value: 0x7f030006
            public const int MatchItem = 2130903046;
            
            // aapt resource value: 0x7f030007
            public const int ScoreItem = 2130903047;
            
            // aapt resource value: 0x7f030008
            public const int ScoreProfile = 2130903048;
            
            // aapt resource value: 0x7f030009
            public const int betcard = 2130903049;
            
            // aapt resource value: 0x7f03000a
            public const int match = 2130903050;
            
            // aapt resource value: 0x7f03000b
            public const int facebookRequest = 2130903051;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();  
            }
            
            private Layout() {
            }
        }
        
        public class Menu {
            
            // aapt resource value: 0x7f060000
            public const int betuser_actions = 2131099648;
            
            static Menu() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();  
            }
            
            private Menu() {
            }
        }
        
        public class String {
            
            // aapt resource value: 0x7f040019
            public const int action_save = 2130968601;
            
            // aapt resource value: 0x7f04000d
            public const int almost = 2130968589;
            
            // aapt resource value: 0x7f040000
            public const int app_name = 2130968576;
            
            // aapt resource value: 0x7f040008
            public const int betted = 2130968584;
            
            // aapt resource value: 0x7f040009
            public const int challenged = 2130968585;
            
            // aapt resource value: 0x7f040016
            public const int challengedyourfriend = 2130968598;
            
            // aapt resource value: 0x7f04001b
            public const int facebookchallengemessage = 2130968603;
            
            // aapt resource value: 0x7f04001a
            public const int facebookchallengetitle = 2130968602;
            
            // aapt resource value: 0x7f040017
            public const int friendschallenged = 2130968599;
            
            // aapt resource value: 0x7f040001
            public const int league = 2130968577;
            
            // aapt resource value: 0x7f04000e
            public const int missed = 2130968590;
            
            // aapt resource value: 0x7f04000b
            public const int points = 2130968587;
            
            // aapt resource value: 0x7f04000a
            public const int position = 2130968586;
            
            // aapt resource value: 0x7f040012
            public const int posponed = 2130968594;
            
            // aapt resource value: 0x7f040018
            public const int results = 2130968600;
            
            // aapt resource value: 0x7f04000c
            public const int spoton = 2130968588;
            
            // aapt resource value: 0x7f040010
            public const int tabActive = 2130968592;
            
            // aapt resource value: 0x7f040006
            public const int tabActivity = 2130968582;
            
            // aapt resource value: 0x7f040011
            public const int tabFinished = 2130968593;
            
            // aapt resource value: 0x7f040007
            public const int tabFriends = 2130968583;
            
            // aapt resource value: 0x7f040003
            public const int tabLeague = 2130968579;
            
            // aapt resource value: 0x7f04000f
            public const int tabNotStarted = 2130968591;
            
            // aapt resource value: 0x7f040005
            public const int tabScoreFriend = 2130968581;
            
            // aapt resource value: 0x7f040004
            public const int tabScoreGeneral = 2130968580;
            
            // aapt resource value: 0x7f040015
            public const int today = 2130968597;
            
            // aapt resource value: 0x7f040013
            public const int tomorrow = 2130968595;
            
            // aapt resource value: 0x7f040002
            public const int vs = 2130968578;
            
            // aapt resource value: 0x7f040014
            public const int yesterday = 2130968596;
            
            // aapt resource value: 0x7f04001c
            public const int WhoHasAlreadyChallenged = 2130968604;
            
            // aapt resource value: 0x7f04001d
            public const int IsTheResults = 2130968605;
            
            // aapt resource value: 0x7f04001e
            public const int MessageRequestDialog = 2130968606;
            
            // aapt resource value: 0x7f04001f
            public const int Postponed = 2130968607;
            
            // aapt resource value: 0x7f040020
            public const int Today = 2130968608;
            
            // aapt resource value: 0x7f040021
            public const int Tomorrow = 2130968609;
            
            // aapt resource value: 0x7f040022
            public const int Yesterday = 2130968610;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();  
            }
            
            private String() {
            }
        }
        
        public class Style {
            
            // aapt resource value: 0x7f050003
            public const int ImageViewCommon = 2131034115;
            
            // aapt resource value: 0x7f050002
            public const int PagerTabStripText = 2131034114;
            
            // aapt resource value: 0x7f050001
            public const int Theme_FBRequest = 2131034113;
            
            // aapt resource value: 0x7f050000
            public const int Theme_Splash = 2131034112;
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();  
            }
            
            private Style() {
            }
        }
    }
}

#pragma warning restore 1591
