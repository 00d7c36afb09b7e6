/*
 * The tests resolve view models from the app's container after installing the device layer and
 * signing in, run their async work on thread-pool tasks, and check what the view models expose
 * against fixed backend data. Other tests build entities directly to check their status filters,
 * picture links and flags, or build a view model directly to watch its change notifications.
 * Parallel runs are off for the assembly, so tests that share the static
 * DependencyResolver.Current and the sign-in run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CupMaster.Commons.Services;
using CupMaster.Entities;
using CupMaster.Shared;
using CupMaster.XamarinApps;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace CupMaster.Tests
{
    /// <summary>
    /// The view models against the backend stand-in, in the container CupMasterApplication builds,
    /// signed in through LoginHelper; off the main looper, as the app's worker tasks are.
    /// </summary>
    public class ViewModelTests
    {
        /// <summary>
        /// Each call installs the device layer and blocks until LoginHelper.Login finishes on a
        /// pool thread, so a view model is handed out only after sign-in.
        /// </summary>
        private static T Resolve<T>()
        {
            Device.Device.Install ();
            Task.Run (() => LoginHelper.Login (null)).Wait ();
            return DependencyResolver.Current.Resolve<T> ();
        }

        /// <summary>
        /// Blocking on Wait starts the work off the test thread; a failure inside it comes back
        /// wrapped in an AggregateException.
        /// </summary>
        private static void Run(Func<Task> work)
        {
            Task.Run (work).Wait ();
        }

        [Fact]
        public void LoadDataViewModelLoadsWhatTheTabsShow()
        {
            var vm = Resolve<LoadDataViewModel> ();
            Run (vm.LoadData);
            Assert.Equal (new[] { "Premier League", "La Liga" }, vm.Leagues.Select (x => x.Name));
            Assert.Equal (3, vm.Scores.General.Count);
            Assert.Equal (2, vm.Scores.Friends.Count);
            Assert.Equal ("f3", vm.Activities [0].Fixture.Id);
            Assert.Equal ("Sam Friend", vm.Friends [0].Name);
            Assert.Equal ("1234567890", vm.AppId);
            Assert.Equal ("EAAB-user-token", vm.UserAccessToken);
        }

        [Fact]
        public void MatchViewModelSplitsTheLeaguesFixtures()
        {
            var vm = Resolve<MatchViewModel> ();
            // LeagueId is set before LoadData so the load picks that league's fixtures.
            vm.LeagueId = "l1";
            Run (vm.LoadData);
            // Each fixture lands in exactly one list, in backend order.
            Assert.Equal (new[] { "f1", "f2", "f3", "f4" }, vm.NotStarted.Select (x => x.Id));
            Assert.Equal (new[] { "f5" }, vm.Active.Select (x => x.Id));
            Assert.Equal (new[] { "f6", "f7" }, vm.Finished.Select (x => x.Id));
        }

        [Fact]
        public void SavedBetLoadsBack()
        {
            var vm = Resolve<BetViewModel> ();
            vm.FixtureId = "f8";
            Run (vm.LoadData);
            // An empty Id means f8 has no saved bet yet.
            Assert.True (string.IsNullOrEmpty (vm.BetScore.Id));
            vm.BetScore.ScoreHome = 3;
            vm.BetScore.ScoreAway = 0;
            Run (vm.Save);
            Assert.Null (vm.LastError);
            // Clearing BetScore makes the next LoadData refill it from the backend, so the checks
            // below read the saved bet, not the edited object.
            vm.BetScore = null;
            Run (vm.LoadData);
            Assert.False (string.IsNullOrEmpty (vm.BetScore.Id));
            Assert.Equal (3, vm.BetScore.ScoreHome);
            Assert.Equal (0, vm.BetScore.ScoreAway);
        }

        [Fact]
        public void SavedChallengesShowInChallengeds()
        {
            var vm = Resolve<BetViewModel> ();
            vm.FixtureId = "f3";
            Run (vm.LoadData);
            // The challenge is saved against the bet id that LoadData just produced, so LoadData
            // must run first.
            Run (() => vm.SaveBetFriends ("r9", vm.BetScore.Id, new List<string> { "Facebook:1004" }, "Cup Master", "Beat me"));
            Run (vm.LoadData);
            Assert.Contains ("Facebook:1004", vm.Challengeds.Select (x => x.Id));
            // A challenged friend who bet on the fixture comes with that bet.
            Assert.Equal (1, vm.Challengeds.Single (x => x.Id == "Facebook:1002").BetScore.ScoreAway);
        }

        [Fact]
        public void FixtureFiltersSortEveryStatus()
        {
            // Only Status is set; matching is exact, so "not started" in lower case and null both
            // fall through to IsActive.
            Func<string, Fixture> fixture = status => new Fixture { Status = status };
            Assert.True (fixture ("Postponed").IsNotStarted);
            Assert.True (fixture ("Finished AP").IsFinished);
            Assert.False (fixture ("Finished AP").IsActive);
            Assert.True (fixture ("Abandoned").IsActive);
            Assert.True (fixture (null).IsActive);
            Assert.True (fixture ("not started").IsActive);
        }

        [Fact]
        public void PicturesStripThePrefixButFriendsDoNot()
        {
            // Score, Activity and Challenged drop the "Facebook:" prefix before building the link;
            // Friend keeps it.
            Assert.Equal ("https://graph.facebook.com/7/Picture", new Score { Id = "Facebook:7" }.Picture);
            Assert.Equal ("https://graph.facebook.com/7/Picture", new Activity { IdFacebook = "Facebook:7" }.Picture);
            Assert.Equal ("https://graph.facebook.com/7/Picture", new Challenged { Id = "Facebook:7" }.Picture);
            Assert.Equal ("https://graph.facebook.com/Facebook:7/Picture", new Friend { Id = "Facebook:7" }.Picture);
        }

        [Fact]
        public void FriendIsInstalledOnlyForTrue()
        {
            // "TRUE" counts, so the check ignores case; "false" and an unset value do not.
            Assert.True (new Friend { Installed = "TRUE" }.IsInstalled);
            Assert.False (new Friend { Installed = "false" }.IsInstalled);
            Assert.False (new Friend ().IsInstalled);
        }

        [Fact]
        public void SetAnnouncesOnlyAChange()
        {
            // Built without the container, since only its change notifications are checked.
            var vm = new LoadDataViewModel ();
            var changed = new List<string> ();
            vm.PropertyChanged += (sender, e) => changed.Add (e.PropertyName);
            vm.AppId = "a";
            vm.AppId = "a";
            vm.AppId = null;
            // The second "a" raises nothing because the value is unchanged; the switch to null
            // raises the second event.
            Assert.Equal (new[] { "AppId", "AppId" }, changed);
        }
    }
}
