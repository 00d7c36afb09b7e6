/*
 * Drives the app end to end through Device and asserts on substrings of its printed screens, and
 * in places on adapters and view models. A new Device per test starts at MainActivity. The backend
 * started by the first Device in the process serves every later one, so bets and challenges saved
 * by one test remain for the tests that follow. View and the typed commands take the names of
 * resource ids, as the screen prints them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Autofac;
using com.galvilix.cupmasterapp;
using CupMaster.Commons.Services;
using CupMaster.Entities.Contracts;
using CupMaster.Shared;
using CupMaster.XamarinApps;
using Newtonsoft.Json;
using Xunit;

namespace CupMaster.Tests
{
    /// <summary>
    /// Each job on the device, started from the MainLauncher and driven by typed lines, on the
    /// shipped data file; then the rules those jobs rest on.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a Device freshly launched at
        /// the MainLauncher and run until idle.
        /// </summary>
        private readonly Device.Device device = new Device.Device ();

        /// <summary>
        /// Resolves the id's name through the resources and searches the top activity's view tree;
        /// a view that is not in the tree gives null.
        /// </summary>
        private T View<T>(string id) where T : Android.Views.View
        {
            return device.Top.FindViewById<T> (Android.Content.Res.Resources.IdOf ("Id", id));
        }

        /// <summary>
        /// Reads the ids from the challenged grid's adapter items, ids such as "Facebook:1002",
        /// rather than from the printed rows.
        /// </summary>
        private string[] ChallengedIds()
        {
            var grid = (FriendChallengedAdapter)View<GridView> ("friendsChallengedGridview").Adapter;
            return Enumerable.Range (0, grid.Count).Select (i => grid [i].Id).ToArray ();
        }

        /// <summary>
        /// From the main screen, row 0 of the leagues opens Premier League. The tab picks the
        /// matches by status (0 not started, 1 active, 2 finished), and the row opens that match's
        /// bet screen, whose text is returned.
        /// </summary>
        private string OpenMatch(int tab, int row)
        {
            device.Do ("tap 0");
            device.Do ("tab " + tab);
            return device.Do ("tap " + row);
        }

        [Fact]
        public void StartShowsTheMainScreenWithTheLeagues()
        {
            var screen = device.Screen ();
            Assert.StartsWith ("== MainActivity", screen);
            // The current tab prints in brackets.
            Assert.Contains ("tabs: [Leagues] | General ranking | Friends ranking | Activity | Friends", screen);
            Assert.Contains ("leagueName: Premier League", screen);
            Assert.Contains ("leagueName: La Liga", screen);
        }

        [Fact]
        public void LeagueShowsItsMatchesByTab()
        {
            // On the main screen a tap goes to the list of the pager's current page, here the
            // leagues.
            var screen = device.Do ("tap 0");
            Assert.StartsWith ("== LeagueActivity: League Premier League", screen);
            Assert.Contains ("tabs: [Not started] | Active | Finished", screen);
            // A match not started prints an empty score, so nothing follows "matchTeamHomeScore:
            // ".
            Assert.Contains ("Arsenal | matchTeamHomeScore:  | matchDate: Tomorrow |", screen);
            Assert.Contains ("matchDate: Today 23:59 |", screen);
            // Fixtures after tomorrow print as dd/MM and a time. The backend shifts the data's
            // dates, so this one stays nine days ahead of today whenever the test runs.
            Assert.Contains ("matchDate: " + DateTime.Today.AddDays (9).ToString ("dd/MM") + " 18:30 |", screen);
            Assert.Contains ("Everton | matchTeamHomeScore:  | matchDate: Postponed |", screen);
            // The match at today's 00:00 is expected under Active, while the one at 23:59 is under
            // Not started.
            Assert.Contains ("matchTeamHomeName: Arsenal | matchTeamHomeScore:  | matchDate: Today 00:00", device.Do ("tab 1"));
            screen = device.Do ("tab 2");
            Assert.Contains ("matchTeamHomeScore: 2 | matchDate: Yesterday | matchTeamAwayScore: 2 |", screen);
            Assert.Contains ("matchTeamHomeScore: 3 | matchDate: " + DateTime.Today.AddDays (-12).ToString ("dd/MM") + " 17:00 | matchTeamAwayScore: 2 |", screen);
            // Re-created on rotation, each tab's fragment keeps its status.
            device.Do ("rotate");
            Assert.Contains ("matchTeamHomeName: Arsenal | matchTeamHomeScore:  | matchDate: Today 00:00", device.Do ("tab 1"));
        }

        [Fact]
        public void BetScreenShowsTheBetTheChallengedAndTheResult()
        {
            // Row 1 of Not started is a match without a bet. Neither the save button nor the
            // challenged label is printed, because Screen skips views that are not visible.
            var screen = OpenMatch (0, 1);
            Assert.Contains ("matchTeamHomeName: Liverpool", screen);
            Assert.Contains ("matchTeamHomeIcon: http___127.0.0.1_", screen);
            // Each view prints on its own line, so "edtHome: \n" means an empty text and "edtHome:
            // 2\n" means exactly 2.
            Assert.Contains ("edtHome: \n", screen);
            Assert.DoesNotContain ("btnSaveBet", screen);
            Assert.DoesNotContain ("lblNotChallengedYet", screen);
            device.Do ("back");
            // Back on the list, row 2 is a match the user has bet 2-1 on and has challenged friend
            // 1002 about.
            screen = device.Do ("tap 2");
            Assert.Contains ("edtHome: 2\n", screen);
            Assert.Contains ("edtAway: 1\n", screen);
            Assert.Contains ("btnSaveBet", screen);
            Assert.Contains ("lblNotChallengedYet: Who has already been challenged", screen);
            Assert.Contains ("Facebook:1002", ChallengedIds ());
            device.Do ("back");
            device.Do ("tab 2");
            // Row 0 of Finished shows the result as labels, with no score fields and no save item
            // among the printed menu lines.
            screen = device.Do ("tap 0");
            Assert.Contains ("lblScoreHome: 2\n", screen);
            Assert.Contains ("lblNotChallengedYet: The result", screen);
            Assert.DoesNotContain ("edtHome", screen);
            Assert.DoesNotContain ("menu_save", screen);
            Assert.Equal ("Facebook:1001", ChallengedIds () [0]);
        }

        [Fact]
        public void SavedBetClosesTheScreenAndShowsWhenOpenedAgain()
        {
            // Row 0 of Not started is saved as 2-1 from the menu; a complete bet closes the bet
            // screen and returns to the league.
            OpenMatch (0, 0);
            device.Do ("type edtHome 2");
            device.Do ("type edtAway 1");
            Assert.StartsWith ("== LeagueActivity", device.Do ("menu menu_save"));
            // Reopening reads the saved bet back from the backend, which keeps it for later tests
            // in the process.
            var screen = device.Do ("tap 0");
            Assert.Contains ("edtHome: 2\n", screen);
            Assert.Contains ("edtAway: 1\n", screen);
        }

        [Fact]
        public void ChallengedFriendsAreSavedAndShownInTheGrid()
        {
            OpenMatch (0, 2);
            // Saving a challenge opens FacebookRequestDialog; its screen prints the web view's
            // URL, which is checked here part by part.
            var url = device.Do ("click btnSaveBet");
            Assert.Contains ("== FacebookRequestDialog", url);
            Assert.Contains ("app_id=1234567890&", url);
            Assert.Contains ("&access_token=EAAB-user-token&action_type=turn&data=b1&", url);
            Assert.Contains ("&title=Cup+Master&", url);
            Assert.Contains ("&message=I+have+bet+on+Chelsea+vs+Liverpool.+Can+you+beat+me%3F&", url);
            // Friend 1002, already challenged on this bet, is left out of the request.
            Assert.Contains ("exclude_ids[0]=1002", url);
            // Stands for the dialog's redirect: request R1 was sent to one recipient, with the
            // brackets of to[0] percent-encoded. The dialog then closes, and the new friend shows
            // in the grid.
            var screen = device.Do ("open https://mobile-backend.example/invitation?request=R1&to%5B0%5D=1003");
            Assert.StartsWith ("== BetUserActivity", screen);
            Assert.Contains ("Facebook:1003", ChallengedIds ());
            // A cancelled dialog redirects without a request: the dialog closes all the same.
            device.Do ("click btnSaveBet");
            Assert.StartsWith ("== BetUserActivity", device.Do ("open https://mobile-backend.example/invitation?error_code=4201"));
        }

        [Fact]
        public void RankingsListAndOpenTheProfile()
        {
            // General ranking rows print their index and then each visible view of the row;
            // "blank" means the ImageView holds no bitmap.
            var screen = device.Do ("tab 1");
            Assert.Contains ("0: positionTextView: 1 | scoreImageView: blank | nameTextView: Sam Friend | pointsTextView: 30", screen);
            Assert.Contains ("2: positionTextView: 3 |", screen);
            // Row 1 opens that player's profile.
            screen = device.Do ("tap 1");
            Assert.StartsWith ("== ScoreProfilerActivity", screen);
            Assert.Contains ("scoreProfileName: Alex Player\nscoreProfilePosition: 2\nscoreProfilePoints: 25\nscoreProfileSpotOn: 4\nscoreProfileAlmost: 2\nscoreProfileMissed: 4", screen);
            device.Do ("back");
            screen = device.Do ("tab 2");
            Assert.Contains ("1: positionTextView: 2 | scoreImageView: blank | nameTextView: Alex Player", screen);
            // Friends ranking has two rows, so there is no row 2, and the rotation below must keep
            // that.
            Assert.DoesNotContain ("2: positionTextView", screen);
            device.Do ("rotate");
            screen = device.Do ("tab 2");
            Assert.Contains ("1: positionTextView: 2 | scoreImageView: blank | nameTextView: Alex Player", screen);
            Assert.DoesNotContain ("2: positionTextView", screen);
        }

        [Fact]
        public void ActivityRowOpensItsMatch()
        {
            var screen = device.Do ("tab 3");
            Assert.Contains ("activityDescription: betted Chelsea vs Liverpool", screen);
            Assert.Contains ("activityDescription: challenged Arsenal vs Chelsea", screen);
            // Row 0, the bet on Chelsea vs Liverpool, opens that match's bet screen.
            screen = device.Do ("tap 0");
            Assert.StartsWith ("== BetUserActivity", screen);
            Assert.Contains ("matchTeamHomeName: Chelsea", screen);
        }

        [Fact]
        public void FriendsAreListedAndNotClickable()
        {
            var screen = device.Do ("tab 4");
            Assert.Contains ("0: friendPicture: blank | friendName: Sam Friend", screen);
            Assert.Contains ("2: friendPicture: blank | friendName: Lee Third", screen);
            // A tap on a friend leaves MainActivity on top.
            Assert.StartsWith ("== MainActivity", device.Do ("tap 0"));
        }

        [Fact]
        public void ImageIsDownloadedOnceThenReadFromTheCache()
        {
            // The backend answers any /icons/ path with its one icon.png, which is expected to be
            // 16 pixels wide.
            var url = Environment.GetEnvironmentVariable ("MOBILE_SERVICE_URL") + "icons/t9.png";
            var image = new ImageView (device.Top);
            Show (image, url);
            Assert.Equal (16, image.Bitmap.Width);
            // The bitmap's file sits under the cache folder, so the download was stored there.
            Assert.StartsWith (FileCache.SaveLocation, image.Bitmap.Path);
            // A PNG header of 8x8 in the cached file shows that the second load reads the file.
            var png = File.ReadAllBytes (image.Bitmap.Path);
            // In a PNG the IHDR width and height are big-endian 4-byte values at bytes 16-19 and
            // 20-23. For sides under 256 the last byte holds the whole value, so writing 8 into
            // bytes 19 and 23 turns the header into 8x8.
            png [19] = png [23] = 8;
            File.WriteAllBytes (image.Bitmap.Path, png);
            Show (image, url);
            Assert.Equal (8, image.Bitmap.Height);
        }

        /// <summary>
        /// The load finishes through main-looper work, so the looper is pumped up to 50 times with
        /// RunUntilIdle(100) before Wait, which rethrows a failed load.
        /// </summary>
        private static void Show(ImageView image, string url)
        {
            var load = image.SetImageFromUrlAsync (url);
            for (int i = 0; i < 50 && !load.IsCompleted; i++)
                Looper.MainLooper.RunUntilIdle (100);
            load.Wait ();
        }

        [Fact]
        public void SaveKeepsTheScreenOnAnEmptyScoreOrARefusal()
        {
            // Row 3 of Not started: saving with no home score keeps the bet screen and puts the
            // focus in edtHome. With only the home score typed, the focus moves to edtAway.
            OpenMatch (0, 3);
            Assert.Contains ("edtHome (focus): \n", device.Do ("menu menu_save"));
            device.Do ("type edtHome 1");
            var screen = device.Do ("menu menu_save");
            Assert.Contains ("edtAway (focus): \n", screen);
            Assert.StartsWith ("== BetUserActivity", screen);
            device.Do ("back");
            // Row 0 of Active has started, so the backend answers the save with 400 and its
            // message. The message is shown in an error dialog and read back as LastError from the
            // resolved BetViewModel.
            device.Do ("tab 1");
            device.Do ("tap 0");
            device.Do ("type edtHome 1");
            device.Do ("type edtAway 1");
            screen = device.Do ("menu menu_save");
            Assert.Contains ("dialog Error: The match has already started: no more bets on it. [OK]", screen);
            Assert.Equal ("The match has already started: no more bets on it.", DependencyResolver.Current.Resolve<BetViewModel> ().LastError);
            // ok closes the dialog; the bet screen stays, keeping the typed 1 with the focus in
            // edtHome.
            screen = device.Do ("ok");
            Assert.StartsWith ("== BetUserActivity", screen);
            Assert.Contains ("edtHome (focus): 1", screen);
        }

        [Fact]
        public void RequestUrlEncodesTextAndIndexesExclusions()
        {
            // These values need encoding: Ñ and Ç are two UTF-8 bytes each (%C3%91, %C3%87), &
            // becomes %26, / becomes %2F and a space becomes +.
            var request = new FacebookRequestParameters { Title = "Cup & Co", Message = "Ñu vs Ça?", Data = "b/1", Type = "turn" };
            request.Exclude.AddRange (new[] { "1002", "a b" });
            // Launched straight from the test, with the request serialized into the extra; the
            // screen command only runs the looper until idle and prints.
            Activity.Launch (new Intent (device.Top, typeof(FacebookRequestDialog)).PutExtra ("request", JsonConvert.SerializeObject (request)), device.Top, 0);
            var screen = device.Do ("screen");
            Assert.Contains ("&message=%C3%91u+vs+%C3%87a%3F&title=Cup+%26+Co&", screen);
            // Exclusions keep unencoded brackets with their order as the index, and the printed
            // URL ends after the last one.
            Assert.Contains ("&data=b%2F1&exclude_ids[0]=1002&exclude_ids[1]=a+b\n", screen);
        }

        [Fact]
        public void ResponseWithSeveralRecipientsChallengesEach()
        {
            // The same match as OpenMatch(0, 2), on the first tab, which is current at start.
            device.Do ("tap 0");
            device.Do ("tap 2");
            device.Do ("click btnSaveBet");
            var dialog = (FacebookRequestDialog)device.Top;
            // The recipients in this response come out of index order, and both must be
            // challenged.
            dialog.response = new Uri ("https://mobile-backend.example/invitation?to%5B1%5D=1006&request=R2&to%5B0%5D=1005");
            // On a worker, as the web view client runs it; its Finish comes back to the main looper.
            System.Threading.Tasks.Task.Run (dialog.ParseFacebookResponse).Wait ();
            // Runs the main-looper work that the parse posted, so the grid is up to date when it
            // is read.
            device.Do ("screen");
            var ids = ChallengedIds ();
            Assert.Contains ("Facebook:1005", ids);
            Assert.Contains ("Facebook:1006", ids);
            // With neither a request nor recipients, calling the parse directly throws
            // KeyNotFoundException.
            dialog.response = new Uri ("https://mobile-backend.example/invitation?error=cancelled");
            Assert.Throws<KeyNotFoundException> (() => dialog.ParseFacebookResponse ());
        }
    }
}
