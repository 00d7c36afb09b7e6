/*
 * Shows one fixture passed as JSON in the intent, signs the user in, and loads the user's bet and
 * the friends already challenged through a BetViewModel resolved from the dependency container.
 * While the match is open the user types a score and saves it from the options menu; once it is
 * finished the result is shown instead. The challenge button starts FacebookRequestDialog with
 * serialized request parameters. That dialog loads the Facebook app-request page in a WebView,
 * catches the redirect back, stores the invited friends and returns Result.Ok, and on Ok the bet
 * screen reloads and rebuilds its grid adapter.
 */
using Android.App;
using Android.OS;
using Android.Graphics;
using System;
using Android.Widget;
using Microsoft.WindowsAzure.MobileServices;
using CupMaster.Entities.Contracts;
using CupMaster.Entities;
using Newtonsoft.Json;
using Activity = Android.App.Activity;
using CupMaster.Shared;
using CupMaster.Commons.Services;
using CupMaster.XamarinApps;
using System.Collections.Generic;
using Android.Content;
using System.Linq;
using Android.Views;
using System.Net;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Autofac;

namespace com.galvilix.cupmasterapp
{
	[Activity(Label = "Fixture")]			
	public class BetUserActivity : Activity
	{
		/// <summary>
		/// View model for this fixture, holding BetScore and Challengeds; OnActivityResult and Save
		/// reuse it after OnCreate.
		/// </summary>
		BetViewModel data;
		/// <summary>
		/// Null until OnCreate deserializes it, which is why the menu handlers check it before
		/// reading IsFinished.
		/// </summary>
		Fixture fixture;

		protected override async void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Create your application here
			SetContentView (Resource.Layout.betcard);

			// The starting intent must carry the fixture as JSON under the key "fixture".
			var fixtureFromIntent = Intent.Extras.GetString ("fixture");
			this.fixture = JsonConvert.DeserializeObject<Fixture> (fixtureFromIntent);
			// Without a signed-in user the activity finishes and the whole process exits, so the
			// code below can rely on user.
			MobileServiceUser user = await LoginHelper.Login (this);
			if (user == null) {
				Finish ();
				System.Environment.Exit (0);
			}

			FindViewById<ImageView>(Resource.Id.matchTeamHomeIcon).SetImageFromUrlAsync(fixture.TeamHome.IconUrl);
			FindViewById<ImageView>(Resource.Id.matchTeamAwayIcon).SetImageFromUrlAsync(fixture.TeamAway.IconUrl);
			FindViewById<TextView> (Resource.Id.matchTeamHomeName).Text = fixture.TeamHome.Name;
			FindViewById<TextView> (Resource.Id.matchTeamAwayName).Text = fixture.TeamAway.Name;

			var button = FindViewById<Button> (Resource.Id.btnSaveBet);
			var edtHome = FindViewById<EditText> (Resource.Id.edtHome);
			var edtAway = FindViewById<EditText> (Resource.Id.edtAway);
			var lblScoreHome = FindViewById<TextView>(Resource.Id.lblScoreHome);
			var lblScoreAway = FindViewById<TextView>(Resource.Id.lblScoreAway);
			var friendsChallengedGridView = FindViewById<GridView> (Resource.Id.friendsChallengedGridview);
			var lblNotChallengedYet = FindViewById<TextView> (Resource.Id.lblNotChallengedYet);
			// The button opens the Facebook request rather than saving; saving goes through the
			// menu item.
			button.Click += onFacebookrequest;
			// Everything that depends on the loaded bet starts hidden, and the branches after
			// LoadData decide what appears.
			button.Visibility = ViewStates.Gone;
			lblNotChallengedYet.Visibility = ViewStates.Gone;
			edtHome.Visibility = edtAway.Visibility = ViewStates.Gone;
			lblScoreAway.Visibility = lblScoreHome.Visibility = ViewStates.Invisible;


			// The scope is disposed straight away, but the resolved view model is kept in the
			// field and used for the life of the activity.
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ()) {
				data = scope.Resolve<BetViewModel> ();
			}

			// FixtureId has to be set before LoadData, which loads the bet and challenges for that
			// fixture.
			data.FixtureId = fixture.Id;
			await data.LoadData ();

			//There is some bet for this fixture?
			if (!string.IsNullOrEmpty (data.BetScore.Id))
				lblNotChallengedYet.Text = GetString(Resource.String.WhoHasAlreadyChallenged);

			//Is the game already finished?
			if (fixture.IsFinished) {
				// For a finished match the inputs stay hidden and the score labels show the
				// result.
				edtHome.Visibility = edtAway.Visibility = ViewStates.Gone;
				lblScoreAway.Visibility = lblScoreHome.Visibility = ViewStates.Visible;
				lblScoreHome.Text = fixture.ScoreHome.ToString ();
				lblScoreAway.Text = fixture.ScoreAway.ToString ();
				lblNotChallengedYet.Text = GetString(Resource.String.IsTheResults);
				lblNotChallengedYet.Visibility = ViewStates.Visible;
				if (!string.IsNullOrEmpty (data.BetScore.Id)) {
					// Placing the user's own bet at index 0 makes it the first picture in the
					// grid, ahead of the friends' bets.
					data.Challengeds.Insert (0, new Challenged () { 
						Id = user.UserId,
						BetScore = data.BetScore
					});
				}
			}
			else {
				// For an open match the inputs appear; the challenge button shows only when a bet
				// already exists, since its id is sent as the request data.
				edtHome.Visibility = edtAway.Visibility = ViewStates.Visible;
				lblScoreAway.Visibility = lblScoreHome.Visibility = ViewStates.Gone;
				if (!string.IsNullOrEmpty (data.BetScore.Id)) {
					edtHome.Text = data.BetScore.ScoreHome.ToString();
					edtAway.Text = data.BetScore.ScoreAway.ToString();
					button.Visibility = ViewStates.Visible;
					lblNotChallengedYet.Visibility = ViewStates.Visible;
				}
			}
			// Built after LoadData so the adapter picks up the loaded Challengeds list.
			friendsChallengedGridView.Adapter = new FriendChallengedAdapter (this);

		}

		/// <summary>
		/// Data carries the bet id so the dialog can link the invitations to this bet. Exclude gets
		/// the challenged ids without their "Facebook:" prefix, so "Facebook:123" becomes "123" and
		/// those friends are left out of the dialog.
		/// </summary>
		void onFacebookrequest(object sender, EventArgs e) {
			var request = new FacebookRequestParameters () {
				Title = this.GetString (Resource.String.app_name),
				Message = string.Format(this.GetString(Resource.String.MessageRequestDialog), fixture.TeamHome.Name, fixture.TeamAway.Name),
				Data = data.BetScore.Id
			};
			if (data.Challengeds != null)
				request.Exclude.AddRange(data.Challengeds.Select(x=>x.Id.Replace("Facebook:", string.Empty)));
			// Sent to Facebook as action_type.
			request.Type = "turn";
			var activity = new Intent (this, typeof(FacebookRequestDialog));
			activity.PutExtra ("request", JsonConvert.SerializeObject(request));
			// Request code 0 is the one OnActivityResult checks for.
			StartActivityForResult (activity, 0);
		}

		/// <summary>
		/// The parameter named data hides the field, so the field is reached through this.data.
		/// </summary>
		protected async override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			if (requestCode == 0 && resultCode == Result.Ok) {
				// The reload replaces data.Challengeds, so the grid gets a new adapter over that list.
				await this.data.LoadData ();
				FindViewById<GridView> (Resource.Id.friendsChallengedGridview).Adapter = new FriendChallengedAdapter (this);
			}
			base.OnActivityResult (requestCode, resultCode, data);
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			// The save menu is offered only for a loaded fixture that is not finished yet.
			if (this.fixture != null && !this.fixture.IsFinished) {
				MenuInflater inflater = this.MenuInflater;
				inflater.Inflate (Resource.Menu.betuser_actions, menu);
			}
			return base.OnCreateOptionsMenu (menu);
		}

		/// <summary>
		/// An empty field gets focus and nothing is saved. After the save a non-empty LastError
		/// shows a dialog and keeps the screen open; otherwise the activity closes.
		/// </summary>
		async void Save()
		{
			var edtHome = FindViewById<EditText> (Resource.Id.edtHome);
			var edtAway = FindViewById<EditText>(Resource.Id.edtAway);
			if (string.IsNullOrEmpty (edtHome.Text)) {
				edtHome.RequestFocus ();
				return;
			}
			if (string.IsNullOrEmpty (edtAway.Text)) {
				edtAway.RequestFocus ();
				return;
			}
			this.data.BetScore.ScoreHome = int.Parse (edtHome.Text);
			this.data.BetScore.ScoreAway = int.Parse (edtAway.Text);
			await this.data.Save ();
			if (!string.IsNullOrEmpty (this.data.LastError)) {
				AlertDialog.Builder dialog = new AlertDialog.Builder (this);
				dialog.SetTitle ("Error");
				dialog.SetMessage (this.data.LastError);
				dialog.SetCancelable(false);
				dialog.SetPositiveButton ("OK", delegate {
					edtHome.RequestFocus();
				});
				dialog.Show ();
			}
			else {
				Finish();
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The same open-match check as the menu, so a stray save event cannot store a bet on a
			// finished match.
			if (item.ItemId == Resource.Id.menu_save && fixture != null && !fixture.IsFinished) {
				this.Save ();
				return true;
			}
			return base.OnOptionsItemSelected (item);
		}


	}

	/// <summary>
	/// Shows one picture per challenged friend. It keeps a reference to the Challengeds list of the
	/// BetViewModel it resolves, so Count and the indexer read that list as it is at the moment of
	/// the call.
	/// </summary>
	public class FriendChallengedAdapter : BaseAdapter<Challenged>
    {
		Activity context;
		List<Challenged> challenged;

		public FriendChallengedAdapter (Activity context)
        {
			this.context = context;
			BetViewModel data;
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ()) {
				data = scope.Resolve<BetViewModel> ();
			}
			this.challenged = data.Challengeds;
        }

		/// <summary>
		/// No cell responds to taps.
		/// </summary>
		public override bool IsEnabled (int position)
		{
			return false;
		}

        public override long GetItemId (int position)
        {
            return position;
        }

        /// <summary>
        /// Recycled views are reused as they are; new ones are 60×60 with a red background and 8
        /// padding on every side. The picture is loaded again on every bind.
        /// </summary>
        public override View GetView (int position, View convertView, ViewGroup parent)
        {
			var image = convertView as ImageView;
			if (convertView == null) {  // if it's not recycled, initialize some attributes
				image = new ImageView (context);
				image.LayoutParameters = new AbsListView.LayoutParams (60, 60);
				image.SetScaleType (ImageView.ScaleType.FitStart);
				image.SetBackgroundColor (Color.Red);
				image.SetPadding (8, 8, 8, 8);
			}
			image.SetImageFromUrlAsync (this.challenged [position].Picture);
			return image;
        }
		
		public override int Count {
			get {
				return this.challenged.Count;
			}
		}

		public override Challenged this[int index]
		{
			get { 
				return this.challenged [index];
			}
		}
	}

	/// <summary>
	/// NoHistory keeps the dialog off the back stack once it finishes.
	/// </summary>
	[Activity(Theme = "@style/Theme.FBRequest", Label = "Cup Master", NoHistory = true)]			
	public class FacebookRequestDialog : Activity
    {
		Android.Webkit.WebView webview;
		FacebookRequestParameters fb;
		/// <summary>
		/// Set by the WebView client from the redirect before ParseFacebookResponse runs.
		/// </summary>
		public Uri response;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			var jsonFb = this.Intent.Extras.GetString ("request");
			this.fb = JsonConvert.DeserializeObject<FacebookRequestParameters> (jsonFb);

			LoadDataViewModel viewmodel = null;
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ()) {
				viewmodel = scope.Resolve<LoadDataViewModel> ();
			}
			// The redirect path /invitation is what WebViewClientFacebook intercepts. Exclude
			// ["1","2"] gives "exclude_ids[0]=1&exclude_ids[1]=2"; the format places the index
			// from argument {1} and the value from {0}.
			string requestUrl = string.Format(
				"https://www.facebook.com/dialog/apprequests?app_id={0}&redirect_uri={1}&message={2}&title={3}&access_token={4}&action_type={5}&data={6}&{7}"
				, viewmodel.AppId
				, WebUtility.UrlEncode("https://mobile-backend.example/invitation")
				, WebUtility.UrlEncode(this.fb.Message)
				, WebUtility.UrlEncode(this.fb.Title)
				, viewmodel.UserAccessToken
				, WebUtility.UrlEncode(this.fb.Type)
				, WebUtility.UrlEncode(this.fb.Data)
				, string.Join("&", this.fb.Exclude.Select((x, i)=>string.Format("exclude_ids[{1}]={0}", WebUtility.UrlEncode(x), i)))
			);

			SetContentView (Resource.Layout.facebookRequest);

			webview = this.FindViewById<Android.Webkit.WebView> (Resource.Id.webView1);
			Android.Webkit.WebSettings webSettings = webview.Settings;
			webSettings.JavaScriptEnabled = true;

			webview.SetWebViewClient (new WebViewClientFacebook (this));

			webview.LoadUrl (requestUrl);
		}

		/// <summary>
		/// Runs on a worker task. The regex splits the query into key and value pairs, so
		/// "request=55&amp;to[0]=7&amp;to[1]=9" gives id "55" and recipients "Facebook:7" and
		/// "Facebook:9"; a key without "=" gets an empty value. The UI calls are sent to the UI
		/// thread.
		/// </summary>
		public void ParseFacebookResponse()
		{
			var dicQueryString = Regex.Matches (this.response.Query, "([^?=&]+)(=([^&]*))?")
				.Cast<Match> ().ToDictionary (x => x.Groups [1].Value, x => x.Groups [3].Value);
			var id = dicQueryString ["request"];
			var recipients = dicQueryString.Where(x=>x.Key.StartsWith("to")).Select(x=>string.Format("Facebook:{0}", x.Value));
			BetViewModel viewmodel;
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ()) {
				viewmodel = scope.Resolve<BetViewModel> ();
			}
			// Wait blocks the worker until the friends are saved, so the result is set only after
			// the save.
			viewmodel.SaveBetFriends (id, this.fb.Data, recipients.ToList(), this.fb.Title, this.fb.Message).Wait();
			this.RunOnUiThread (() => {
				this.SetResult (Result.Ok);
				this.Finish ();				
			});
		}

		private class WebViewClientFacebook : Android.Webkit.WebViewClient
		{
			private FacebookRequestDialog dialog;
			public WebViewClientFacebook(FacebookRequestDialog owner)
				: base()
			{
				this.dialog = owner;
			}

			/// <summary>
			/// Returning true stops the WebView from loading the redirect itself and hides the
			/// page. Parsing runs on a separate task because it blocks on the save. Any other URL
			/// returns false and loads as usual.
			/// </summary>
			public override bool ShouldOverrideUrlLoading (Android.Webkit.WebView view, string url)
			{
				var uri = new System.Uri (url);
				if (uri.AbsolutePath == "/invitation") {
					dialog.response = uri;
					view.Visibility = ViewStates.Invisible;
					var task = new System.Threading.Tasks.Task(()=>dialog.ParseFacebookResponse());
					task.Start ();
					// A reply without a request (a cancelled dialog) or a failed save closes the
					// dialog without a result, so the bet screen is not reloaded.
					task.ContinueWith (t => dialog.RunOnUiThread (dialog.Finish), TaskContinuationOptions.OnlyOnFaulted);
					return true;
				}
				return false;
			}

			public override void OnReceivedError (Android.Webkit.WebView view, Android.Webkit.ClientError errorCode, string description, string failingUrl)
			{
				base.OnReceivedError (view, errorCode, description, failingUrl);
			}

			/// <summary>
			/// Any certificate error cancels that load instead of going on.
			/// </summary>
			public override void OnReceivedSslError (Android.Webkit.WebView view, Android.Webkit.SslErrorHandler handler, Android.Net.Http.SslError error)
			{

				handler.Cancel ();
			}
			}
	}
}
