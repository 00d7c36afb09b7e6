using System;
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
    /// The user's bet on one fixture and the friends challenged on it.
    /// </summary>
    public class BetViewModel : CommonViewModel
    {
        private string fixtureId;
        private Bet betScore;
        private List<Challenged> challengeds;
        private string lastError;

        public string FixtureId { get { return fixtureId; } set { Set (ref fixtureId, value); } }
        /// <summary>
        /// Never null once loaded: without a bet on the fixture it is a new one whose Id is empty
        /// until saved.
        /// </summary>
        public Bet BetScore { get { return betScore; } set { Set (ref betScore, value); } }
        public List<Challenged> Challengeds { get { return challengeds; } set { Set (ref challengeds, value); } }
        /// <summary>The backend's message when the last save was refused, else null.</summary>
        public string LastError { get { return lastError; } set { Set (ref lastError, value); } }

        public override async Task LoadData()
        {
            var service = CupMasterService.Instance.service;
            var parameters = new Dictionary<string, string> { { "fixture", FixtureId } };
            BetScore = await service.InvokeApiAsync<Bet> ("bet", HttpMethod.Get, parameters)
                ?? new Bet { Fixture = new Fixture { Id = FixtureId } };
            Challengeds = await service.InvokeApiAsync<List<Challenged>> ("challenged", HttpMethod.Get, parameters);
        }

        public async Task Save()
        {
            try {
                BetScore = await CupMasterService.Instance.service.InvokeApiAsync<Bet, Bet> ("bet", BetScore);
                LastError = null;
            } catch (InvalidOperationException e) {
                LastError = e.Message;
            }
        }

        /// <summary>Records that the friends were challenged on the bet by the Facebook request.</summary>
        public Task SaveBetFriends(string request, string betId, List<string> friends, string title, string message)
        {
            var challenge = JObject.FromObject (new { Request = request, Bet = betId, Friends = friends, Title = title, Message = message });
            return CupMasterService.Instance.service.InvokeApiAsync<JObject, JToken> ("betfriends", challenge);
        }
    }
}
