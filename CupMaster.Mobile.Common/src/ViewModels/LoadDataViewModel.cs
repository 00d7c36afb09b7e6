/*
 * Loads, one request after another, the leagues, the scores, the activities and the signed-in
 * user's record from the shared mobile service client, then takes the friends list, the Facebook
 * app id and the access token out of that record. The calls run in sequence, so when one throws,
 * the later ones never run and the properties already set keep their new values.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CupMaster.Commons.ViewModels;
using CupMaster.Entities;
using CupMaster.Mobile.Common;
using Newtonsoft.Json.Linq;

namespace CupMaster.Shared
{
    /// <summary>
    /// What the main screen's tabs show, and the Facebook app id and token the request dialog
    /// needs.
    /// </summary>
    public class LoadDataViewModel : CommonViewModel
    {
        private List<League> leagues;
        private Scores scores;
        private List<Activity> activities;
        private List<Friend> friends;
        private string appId;
        private string userAccessToken;

        public List<League> Leagues { get { return leagues; } set { Set (ref leagues, value); } }
        public Scores Scores { get { return scores; } set { Set (ref scores, value); } }
        public List<Activity> Activities { get { return activities; } set { Set (ref activities, value); } }
        public List<Friend> Friends { get { return friends; } set { Set (ref friends, value); } }
        public string AppId { get { return appId; } set { Set (ref appId, value); } }
        public string UserAccessToken { get { return userAccessToken; } set { Set (ref userAccessToken, value); } }

        public override async Task LoadData()
        {
            var service = CupMasterService.Instance.service;
            Leagues = await service.InvokeApiAsync<List<League>> ("leagues", HttpMethod.Get, null);
            Scores = await service.InvokeApiAsync<Scores> ("scores", HttpMethod.Get, null);
            Activities = await service.InvokeApiAsync<List<Activity>> ("activities", HttpMethod.Get, null);
            // The reply is read as raw JSON because it bundles three parts: a User object, whose
            // Friends list is kept, and the AppId and AccessToken strings. A missing AppId or
            // AccessToken leaves that property null.
            var me = await service.InvokeApiAsync<JObject> ("me", HttpMethod.Get, null);
            Friends = me ["User"].ToObject<User> ().Friends;
            AppId = (string)me ["AppId"];
            UserAccessToken = (string)me ["AccessToken"];
        }
    }
}
