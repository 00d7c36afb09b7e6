/*
 * Shows one player's score profile. The Score serialized by ScoreFragment is read from the "score"
 * extra. Its picture, name, position, points and its spot-on, almost and missed counts are copied
 * into the ScoreProfile layout, with the numbers converted to text.
 */
using Android.App;
using Android.OS;
using Newtonsoft.Json;
using CupMaster.Entities;
using CupMaster.Shared;
using CupMaster.XamarinApps;
using Activity = Android.App.Activity;

namespace com.galvilix.cupmasterapp
{
	[Activity(Label="Scoring")]
	public class ScoreProfilerActivity:Activity
	{		
		public ScoreProfilerActivity()
		{
		}	
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);			
			var scoreText = Intent.Extras.GetString ("score");			
			var score = JsonConvert.DeserializeObject<Score> (scoreText);			
			// The layout must be set before the FindViewById calls below, or they would not find
			// these views.
			this.SetContentView (Resource.Layout.ScoreProfile);
			FindViewById<Android.Widget.ImageView> (Resource.Id.scoreProfilePicture).SetImageFromUrlAsync(score.Picture);
			FindViewById<Android.Widget.TextView> (Resource.Id.scoreProfileName).Text = score.Name;
			FindViewById<Android.Widget.TextView> (Resource.Id.scoreProfilePosition).Text = score.Position.ToString ();
			FindViewById<Android.Widget.TextView> (Resource.Id.scoreProfilePoints).Text = score.Points.ToString ();
			FindViewById<Android.Widget.TextView> (Resource.Id.scoreProfileSpotOn).Text = score.SpotOn.ToString();
			FindViewById<Android.Widget.TextView> (Resource.Id.scoreProfileAlmost).Text = score.Almost.ToString();
			FindViewById<Android.Widget.TextView> (Resource.Id.scoreProfileMissed).Text = score.Missed.ToString();
			
		}
	}
}
