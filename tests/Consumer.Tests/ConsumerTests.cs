using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using LanlaRia.Core.Mock.Services;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Ideas;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services;
using Refit;
using Xunit;

namespace Consumer.Tests
{
    public class ConsumerTests
    {
        private readonly MockSecureStorageService _storage = new MockSecureStorageService();
        private readonly AuthenticationService _auth;
        private readonly PropertyService _properties;

        public ConsumerTests()
        {
            _auth = new AuthenticationService(_storage);
            _properties = new PropertyService(_auth);
        }

        private async Task<string> SignedInPropertyAsync()
        {
            var email = Guid.NewGuid().ToString("N") + "@talbeto.test";
            await new UserService(_auth, _storage).SignUp(new ConsumerSignUpRequestData { FirstName = "Dana", LastName = "Wells", Email = email, Password = "Talbeto1!" });
            var user = (await _auth.AuthenticateAsync(email, "Talbeto1!")).Message.UserProfile;
            return (await _properties.SaveConsumerProperty(new PropertyData { UserId = user.UserId, PropertyTypeId = "prt-house" })).Message.Property.PropertyId;
        }

        [Fact]
        public async Task ConsumerRequestsAQuoteFromAProForATaskOfTheProperty()
        {
            var propertyId = await SignedInPropertyAsync();
            var pro = (await new ProfessionalService(_auth).SearchPros(new SearchProData { BusinessName = "Rivera" })).Message.Pros.Single().Pro;
            var task = (await new TaskService(_auth).SaveTaskForConsumer(new ElsaRiaTask { PropertyId = propertyId, Name = "Fix the tap" })).Message;

            await new QuoteService(_auth).RequestProToQuote(new RequestProToQuoteRequest { TaskId = task.TaskId, ProId = pro.ProId });

            var requested = (await new QuoteService(_auth).GetQuotesForTask(task.TaskId)).Message.QuotesAndPro.Single();
            Assert.Equal(pro.ProId, requested.Quote.ProId);
            Assert.Equal("REQUESTED", requested.Quote.Status);
            Assert.Equal(task.TaskId, (await _properties.GetTasksFeed(propertyId)).Message.Tasks.Single().Task.TaskId);
        }

        [Fact]
        public async Task FavouriteIdeaShowsInTheProjectsOfTheProperty()
        {
            var propertyId = await SignedInPropertyAsync();
            var ideas = new IdeasService(_auth);
            var idea = (await ideas.GetIdeasForSpaceType(new SpaceTypeRequestData(10, "st-kitchen"))).Message.Ideas.First();

            await ideas.MarkIdeaAsFavorite(new FavoriteIdeaRequestData(10, idea.IdeaId));
            await ideas.SaveProject(new SaveProjectData(new ProjectData { PropertyId = propertyId, Name = "New kitchen", SpaceTypeId = idea.SpaceTypeId }, new List<ProjectMediaData>()));

            var projects = (await ideas.GetProjects(propertyId)).Message;
            Assert.Equal(idea.IdeaId, projects.Favorite.Idea.IdeaId);
            Assert.Equal("New kitchen", projects.Projects.Single().ProjectData.Name);
        }

        [Fact]
        public async Task NonOkStatusIsReturnedByPropertyCallsAndThrownByProSearch()
        {
            StandIn.ReplyOnce(@"{""status"":""fail""}");
            var feed = await _properties.GetTasksFeed("p-1");
            StandIn.ReplyOnce(@"{""status"":""fail""}");
            var search = await Assert.ThrowsAsync<Exception>(() => new ProfessionalService(_auth).SearchPros(new SearchProData()));

            Assert.Equal("fail", feed.Status);
            Assert.Equal("Invalid response status fail", search.Message);
        }

        [Fact]
        public async Task PropertyCallsUnwrapTheEnvelopeIntoTheTypedMessage()
        {
            StandIn.ReplyOnce(@"{""status"":""ok"",""message"":{""tasks"":[{""task"":{""taskId"":""t-1"",""created"":1486392835711}}],""nextId"":""t-2""}}");

            var feed = await _properties.GetTasksFeed("p-1");

            Assert.Equal("ok", feed.Status);
            Assert.Equal("t-2", feed.Message.NextId);
            Assert.Equal(DateTimeOffset.FromUnixTimeMilliseconds(1486392835711).LocalDateTime, feed.Message.Tasks.Single().Task.Created);
        }

        [Fact]
        public async Task UnknownPropertyComesBackAsTheServersError()
        {
            await SignedInPropertyAsync();

            var refused = await Assert.ThrowsAsync<ApiException>(() => _properties.GetTasksFeed("no-such-property"));

            Assert.Equal(HttpStatusCode.NotFound, refused.StatusCode);
            Assert.Equal("com.elsaria.property.not.found", ApiClient.Instance.HandleApiException(refused).GetFormattedString());
        }
    }
}
