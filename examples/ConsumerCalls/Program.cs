// Example: the consumer side of LanlaRia.Core against the API stand-in, through LanlaRia.Core's own services.
// Start the stand-in:  dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080
// Then:                dotnet run --project examples/ConsumerCalls
// TALBETO_API_URL names the stand-in's API root (default http://127.0.0.1:5080/api).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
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
using LanlaRia.Core.Services.Interfaces;

namespace ConsumerCalls
{
    public static class Program
    {
        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>
        {
            [typeof(ISecureStorageService)] = new MockSecureStorageService()
        };

        public static async Task Main()
        {
            ConfigurationConstants.ApiServerUrl = Environment.GetEnvironmentVariable("TALBETO_API_URL") ?? "http://127.0.0.1:5080/api";
            var auth = Get<IAuthenticationService>();
            var properties = Get<IPropertyService>();
            var quotes = Get<IQuoteService>();
            var ideas = Get<IIdeasService>();

            var email = $"consumer.{DateTime.UtcNow.Ticks}@talbeto.test";
            var signUp = await Get<IUserService>().SignUp(new ConsumerSignUpRequestData { FirstName = "Dana", LastName = "Wells", Email = email, Phone = "5550100300", Password = "Talbeto1!" });
            Console.WriteLine($"Sign-up {email}: {signUp.Status}, consumer {signUp.Message.UserProfile.ConsumerId}");
            var login = await auth.AuthenticateAsync(email, "Talbeto1!");
            var user = login.Message.UserProfile;
            Console.WriteLine($"Sign-in: {login.Status}, {user.FullName} ({user.UserType}), token kept: {auth.HasAuthDetails()}");

            var staticData = Get<IStaticDataService>();
            var propertyType = (await staticData.GetAllPropertyTypes(auth.GetAuthToken())).First();
            var spaceTypes = (await staticData.GetAllHomeSpaceTypes(auth.GetAuthToken())).Take(2).ToList();
            var property = await properties.SaveConsumerProperty(new PropertyData { UserId = user.UserId, PropertyTypeId = propertyType.PropertyTypeId, Address = new AddressData { Street = "9 River Road", City = "Springfield", State = "IL", Zip = "62706" } });
            var propertyId = property.Message.Property.PropertyId;
            Console.WriteLine($"Property saved: {property.Status}, {propertyId} ({propertyType.Code}, {property.Message.Property.Address.Street})");
            var spaces = await properties.SaveConsumerSpaceTypes(spaceTypes.Select(s => (ConsumerSpaceTypeData)new AddConsumerSpaceTypeData(s.SpaceTypeId, propertyId, "Our " + s.Code.ToLower())).ToList());
            Console.WriteLine($"Spaces saved: {spaces.Status}, {string.Join(", ", spaces.Message.ConsumerSpaceTypes.Select(s => s.Description + " " + s.SpaceId))}");

            var pro = (await Get<IProfessionalService>().SearchPros(new SearchProData { BusinessName = "Rivera" })).Message.Pros.First();
            var contact = await properties.AddPropertyContact(new PropertyContactData(propertyId, new List<string> { pro.Pro.ProId }));
            var contacts = await properties.GetPropertyContacts(propertyId);
            Console.WriteLine($"Contact added: {contact.Status}; contacts: {string.Join(", ", contacts.Message.Contacts.Select(c => c.Pro.BusinessName))}");

            var task = await Get<ITaskService>().SaveTaskForConsumer(new ElsaRiaTask { PropertyId = propertyId, Name = "Fix the dripping tap", Description = "The kitchen tap drips all night", CategoryId = pro.Categories?.FirstOrDefault()?.CategoryId });
            var requested = await quotes.RequestProToQuote(new RequestProToQuoteRequest { TaskId = task.Message.TaskId, ProId = pro.Pro.ProId });
            Console.WriteLine($"Quote requested for task {task.Message.TaskId}: {requested.Status}, {string.Join(", ", requested.Message.Quotes.Select(q => q.Quote.QuoteId + " " + q.Quote.Status))}");
            // The seeded pro (sign-in in the stand-in's data.json) answers the request; then the consumer is back.
            await auth.AuthenticateAsync("pro@talbeto.test", "Talbeto1!");
            var answer = requested.Message.Quotes.First().Quote;
            answer.Status = "QUOTED";
            answer.EstimatedCost = "120";
            answer.Description = "New washer and seal";
            Console.WriteLine($"Pro answers: {(await quotes.SaveQuote(answer)).Status}");
            await auth.AuthenticateAsync(email, "Talbeto1!");
            var feed = await properties.GetTasksFeed(propertyId);
            Console.WriteLine($"Task feed: {feed.Status}, {string.Join(", ", feed.Message.Tasks.Select(t => $"{t.Task.Name} [{t.Task.Status}]"))}");
            var received = await quotes.GetAllReceivedQuotes(propertyId);
            Console.WriteLine($"Received quotes: {received.Status}, {string.Join(", ", received.Message.Tasks.Select(t => $"{t.Task.Name}: " + string.Join("/", t.Quotes.Select(q => $"{q.Pro.BusinessName} {q.Quote.Status} ${q.Quote.EstimatedCost} ({q.Quote.Description})"))))}");

            var idea = (await ideas.GetIdeasForSpaceType(new SpaceTypeRequestData(10, spaceTypes[0].SpaceTypeId))).Message.Ideas.First();
            var favourite = await ideas.MarkIdeaAsFavorite(new FavoriteIdeaRequestData(10, idea.IdeaId));
            Console.WriteLine($"Idea '{idea.Caption}' marked favourite: {favourite.Status}, {favourite.Message.Result}");
            var project = await ideas.SaveProject(new SaveProjectData(new ProjectData { PropertyId = propertyId, Name = "New kitchen", SpaceTypeId = idea.SpaceTypeId, Currency = "USD", Budget = 12000 }, new List<ProjectMediaData>()));
            var media = await ideas.AddMedia(new IdeaMediaData(project.Message.Project.ProjectId, idea.IdeaId, "image/jpeg"));
            var projects = await ideas.GetProjects(propertyId);
            Console.WriteLine($"Project saved: {project.Status}, {project.Message.Project.ProjectId}; idea added: {media.Status}; projects: {string.Join(", ", projects.Message.Projects.Select(p => p.ProjectData.Name))}, favourite: {projects.Message.Favorite?.Idea?.Caption}");

            try
            {
                await properties.GetTasksFeed("no-such-property");
            }
            catch (Exception e)
            {
                Console.WriteLine($"Unknown property refused: {ApiClient.Instance.HandleApiException(e).GetFormattedString()}");
            }
        }

        /// <summary>
        /// As the app registers them (App.cs): the classes of LanlaRia.Core.Services named *Service, under
        /// their interfaces, built once on first use through their largest constructor.
        /// </summary>
        private static T Get<T>() => (T)Resolve(typeof(T));

        private static object Resolve(Type type)
        {
            if (!_services.TryGetValue(type, out var service))
            {
                var implementation = typeof(UserService).Assembly.GetTypes().First(t => t.Namespace == "LanlaRia.Core.Services" && t.Name.EndsWith("Service") && !t.IsAbstract && type.IsAssignableFrom(t));
                var constructor = implementation.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
                service = _services[type] = constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            }
            return service;
        }
    }
}
