// Stand-in for the app's backend (not served here): consumers' properties, spaces, contacts,
// family, tasks, ideas and projects.
using System;
using System.Collections.Generic;
using System.Linq;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Ideas;
using LanlaRia.Core.Models.Property;
using Newtonsoft.Json.Linq;
using static ApiServer.Store;

namespace ApiServer
{
    public partial class Api
    {
        private void MapConsumer()
        {
            Map("GET /property/{userId}", r => new GetPropertiesResponseData { Properties = _s.PropertiesOf(r["userId"]) });
            Map("PUT /property/saveorupdate", r => new SavePropertyResponseData { Property = _s.SaveProperty(r.User, r.Body<PropertyData>()) });
            Map("GET /property/space/{propertyId}", r =>
            {
                var propertyId = Find(_s.Properties, r["propertyId"], "property").PropertyId;
                return new GetSpacesForPropertyResponseData { SpaceTypes = _s.Spaces.Values.Where(s => s.PropertyId == propertyId).ToList() };
            });
            // One route for a new space and for a change to one (with its spaceId).
            Map("POST /property/space/save", r => new UpdateConsumerSpaceTypeResponseData { ConsumerSpace = SaveSpace(r.Body<PropertySpaceType>()) });
            Map("PUT /property/space/save", r => new SaveConsumerSpaceTypesResponseData
            {
                ConsumerSpaceTypes = ((JArray)JObject.Parse(r.Text)["spaces"] ?? new JArray()).SelectMany(s => Enumerable.Range(1, (int?)s["total"] ?? 1)
                    .Select(n => SaveSpace(new PropertySpaceType { SpaceTypeId = (string)s["spaceTypeId"], PropertyId = (string)s["propertyId"], Description = (string)s["description"] }))).ToList(),
            });
            Map("DELETE /property/space/delete/{spaceId}", r => new DeleteConsumerSpaceResponseData
            {
                Result = new DeleteConsumerSpaceResponseData.InnerResult { AmountDeleted = _s.Spaces.Remove(r["spaceId"]) ? 1 : 0 },
            });
            Map("PUT /property/provider/save", r =>
            {
                var d = r.Body<SaveConsumerProviderTypesData>();
                foreach (var p in d.Providers ?? new List<ConsumerProviderTypeData>())
                {
                    Find(_s.Properties, p.PropertyId, "property");
                    p.ProviderId = Or(p.ProviderId, _s.Providers.Values.FirstOrDefault(x => x.PropertyId == p.PropertyId && x.ProviderTypeId == p.ProviderTypeId)?.ProviderId ?? NewId());
                    _s.Providers[p.ProviderId] = p;
                }
                return d;
            });
            Map("POST /property/suggested/promotionaltasks/month", r => new GetSuggestedTasksResponseData { SuggestedTasks = Suggested(r.Body<GetSuggestedTasksRequestData>(), true) });
            Map("POST /property/suggested/tasks/month", r => new GetSuggestedTasksResponseData { SuggestedTasks = Suggested(r.Body<GetSuggestedTasksRequestData>(), false) });
            Map("PUT /property/contacts/add", r =>
            {
                var d = r.Body<PropertyContactData>();
                Find(_s.Properties, d.PropertyId, "property");
                return new AddPropertyContactResponseData
                {
                    ProIds = (d.ProIds ?? new List<string>()).Select(id =>
                    {
                        AddContact(d.PropertyId, Find(_s.Pros, id, "pro").Pro.ProId);
                        return new List<string> { id, "com.elsaria.contact.save.ok" };
                    }).ToList(),
                };
            });
            Map("POST /property/contacts/remove", r =>
            {
                var d = r.Body<PropertyContactData>();
                var contacts = _s.Contacts.GetValueOrDefault(Find(_s.Properties, d.PropertyId, "property").PropertyId) ?? new List<string>();
                return new RemovePropertyContactResponseData { ProIds = (d.ProIds ?? new List<string>()).Where(contacts.Remove).ToList() };
            });
            Map("GET /property/contacts/get/{propertyId}", r => new GetPropertyContactsData { Contacts = ContactsOf(Find(_s.Properties, r["propertyId"], "property").PropertyId) });
            Map("GET /property/users/get/{propertyId}", r => new GetFamilyContactsData
            {
                Contacts = _s.Family[Find(_s.Properties, r["propertyId"], "property").PropertyId].Select(id => _s.Accounts[id].Profile).ToList(),
            });
            Map("DELETE /property/{propertyId}/removeUser/{userId}", r =>
            {
                var property = Find(_s.Properties, r["propertyId"], "property");
                if (r["userId"] == property.UserId || !_s.Family[property.PropertyId].Remove(r["userId"]))
                {
                    throw Fail(404, "com.elsaria.user.not.found");
                }
                return new RemoveFamilyContactResponseData { UserId = r["userId"] };
            });
            Map("GET /property/{propertyId}/taskfeed", r =>
            {
                var propertyId = Find(_s.Properties, r["propertyId"], "property").PropertyId;
                return new GetPropertyTasksResponseData
                {
                    Tasks = _s.Tasks.Values.Where(t => t.PropertyId == propertyId).OrderByDescending(t => t.LastUpdated).Select(t => new ElsaRiaTaskWrapper { Task = t }).ToList(),
                };
            });
            Map("GET /consumer/totals/{propertyId}", r =>
            {
                var propertyId = Find(_s.Properties, r["propertyId"], "property").PropertyId;
                var tasks = _s.Tasks.Values.Where(t => t.PropertyId == propertyId).ToList();
                return new ConsumerTotalsData
                {
                    TaskOpenCount = tasks.Count(t => t.Status == "OPEN"),
                    TaskQuotedCount = tasks.Count(t => _s.Quotes.Values.Any(q => q.TaskId == t.TaskId && q.Status == "QUOTED")),
                    TaskToDoCount = tasks.Count(t => t.Status == "OPEN" && t.ProId == null),
                    TaskDoneCount = tasks.Count(t => t.Status == "DONE"),
                    SuggestedTasks = Suggested(new GetSuggestedTasksRequestData { PropertyId = propertyId, Month = DateTime.Now.ToString("MMMM") }, false).Count,
                };
            });
            Map("POST /property/task/status/list", r =>
            {
                var d = r.Body<GetConsumerTasksRequestData>();
                Find(_s.Properties, d.PropertyId, "property");
                var (page, next) = Page(_s.Tasks.Values.Where(t => t.PropertyId == d.PropertyId && Match(d.Status, t.Status) && Match(d.CategoryId, t.CategoryId)
                    && Match(d.ProId, t.ProId) && Match(d.ConsumerId, t.RelatedInfo?.ConsumerId)).OrderByDescending(t => t.Created), d.PagingInfo);
                return new GetConsumerTasksResponseData { Tasks = page, NextId = next };
            });

            Map("POST /idea/findspacetypeswithideas", r =>
            {
                var (page, next) = Page(_s.Data.Ideas.GroupBy(i => i.SpaceTypeId).Select(g => Idea(r.User, g.First(), g.Count())), r.Body<PagingInfoRequestData>().PagingInfo);
                return new GetIdeasListResponseData { Ideas = page, NextId = next };
            });
            Map("POST /idea/findideasforspacetype", r =>
            {
                var d = r.Body<SpaceTypeRequestData>();
                return new GetIdeasForSpaceTypeResponseData { Ideas = Page(_s.Data.Ideas.Where(i => i.SpaceTypeId == d.SpaceTypeId).Select(i => Idea(r.User, i, 1)), d.PagingInfo).Items };
            });
            Map("POST /idea/findfavoriteideas", r => new GetFavoriteIdeasResponseData
            {
                Ideas = Page(_s.Data.Ideas.Where(i => Favorites(r.User).Contains(i.IdeaId)).Select(i => Idea(r.User, i, 1)), r.Body<PagingInfoRequestData>().PagingInfo).Items,
            });
            Map("POST /idea/markideaasfavorite", r => new ResultResponseData { Result = Favorites(r.User).Add(IdeaId(r)) });
            Map("POST /idea/unmarkideaasfavorite", r => new ResultResponseData { Result = Favorites(r.User).Remove(IdeaId(r)) });
            Map("GET /project/{projectId}", r =>
            {
                var project = Find(_s.Projects, r["projectId"], "project");
                return new GetProjectResponseData { ProjectData = project.Project, Media = project.Media };
            });
            Map("GET /project/list/{propertyId}", r =>
            {
                var propertyId = Find(_s.Properties, r["propertyId"], "property").PropertyId;
                var favorite = _s.Data.Ideas.FirstOrDefault(i => Favorites(r.User).Contains(i.IdeaId));
                return new GetProjectsResponseData
                {
                    Favorite = favorite == null ? null : new GetProjectsResponseData.FavoriteGroup { Idea = Idea(r.User, favorite, 1), FavouriteMedia = favorite.Media },
                    Projects = _s.Projects.Values.Where(p => p.Project.PropertyId == propertyId)
                        .Select(p => new GetProjectsResponseData.ProjectGroup { ProjectData = p.Project, FavoriteUrl = p.Media.FirstOrDefault()?.Media ?? new SignedResourceUrl() }).ToList(),
                };
            });
            Map("DELETE /project/deleteproject/{projectId}", r => new ResultResponseData { Result = _s.Projects.Remove(r["projectId"]) });
            Map("POST /project/save", r =>
            {
                var d = r.Body<SaveProjectData>();
                var p = d.Project ?? throw Fail(400, new Dictionary<string, string[]> { ["project"] = new[] { "com.elsaria.field.required" } });
                Find(_s.Properties, p.PropertyId, "property");
                var old = p.ProjectId == null ? null : Find(_s.Projects, p.ProjectId, "project");
                p.ProjectId ??= NewId();
                p.CreatedAt = old?.Project.CreatedAt ?? DateTime.Now;
                p.CreatedBy = old?.Project.CreatedBy ?? r.User.Profile.UserId;
                p.LastUpdated = DateTime.Now;
                p.LastUpdatedBy = r.User.Profile.UserId;
                d.Media ??= old?.Media ?? new List<ProjectMediaData>();
                d.Media.ForEach(m => AddProjectMedia(r, m));
                return _s.Projects[p.ProjectId] = d;
            });
            Map("PUT /project/media/add", r =>
            {
                var d = r.Body<IdeaMediaData>();
                var project = Find(_s.Projects, d.ProjectId, "project");
                var media = AddProjectMedia(r, new ProjectMediaData { ExternalId = d.ExternalId, MediaType = d.MediaType });
                project.Media.Add(media);
                d.ProjectMediaId = media.Id;
                return new AddMediaToProjectResponseData { Media = d };
            });
        }

        private FullConsumerSpaceTypeData SaveSpace(PropertySpaceType s)
        {
            Find(_s.Properties, s.PropertyId, "property");
            var type = _s.Data.SpaceTypes.FirstOrDefault(t => t.SpaceTypeId == s.SpaceTypeId) ?? throw Fail(404, "com.elsaria.spacetype.not.found");
            var old = s.SpaceId == null ? null : Find(_s.Spaces, s.SpaceId, "space");
            s.SpaceId ??= NewId();
            s.Description = Or(s.Description, type.Code);
            s.Media = old?.Media ?? new List<SignedResourceUrl>();
            _s.Spaces[s.SpaceId] = s;
            return new FullConsumerSpaceTypeData(s.SpaceId, s.SpaceTypeId, s.PropertyId, s.Description);
        }

        /// <summary>
        /// The month's suggestions (or the year-round ones) not yet taken up as a task of the
        /// property; with Filter, only those of the property's provider types.
        /// </summary>
        private List<SuggestedTaskData> Suggested(GetSuggestedTasksRequestData d, bool promotional)
        {
            Find(_s.Properties, d.PropertyId, "property");
            var typeIds = _s.Providers.Values.Where(p => p.PropertyId == d.PropertyId).Select(p => p.ProviderTypeId).ToList();
            var categoryIds = _s.Data.ProviderTypes.Where(p => typeIds.Contains(p.ProviderTypeId)).SelectMany(p => p.Categories).Select(c => c.CategoryId).ToList();
            return _s.Data.SuggestedTasks.Where(s => s.Enabled && (!promotional || s.IsPromotional)
                    && (string.IsNullOrEmpty(s.Month) || string.Equals(s.Month, d.Month, StringComparison.OrdinalIgnoreCase))
                    && (!d.Filter || categoryIds.Contains(s.CategoryId))
                    && !_s.Tasks.Values.Any(t => t.PropertyId == d.PropertyId && t.SuggestedTaskId == s.SuggestedTaskId))
                .OrderBy(s => s.Ordering).ToList();
        }

        private HashSet<string> Favorites(Account user) =>
            _s.Favorites.TryGetValue(user.Profile.UserId, out var set) ? set : _s.Favorites[user.Profile.UserId] = new HashSet<string>();

        private string IdeaId(Req r)
        {
            var id = r.Body<FavoriteIdeaRequestData>().IdeaId;
            return _s.Data.Ideas.Any(i => i.IdeaId == id) ? id : throw Fail(404, "com.elsaria.idea.not.found");
        }

        private IdeaData Idea(Account user, IdeaData idea, int count) =>
            Set(Copy(idea), i =>
            {
                i.Count = count;
                i.IsFavorite = Favorites(user).Contains(idea.IdeaId);
            });

        private ProjectMediaData AddProjectMedia(Req r, ProjectMediaData m)
        {
            m.Id = Or(m.Id, NewId());
            m.Media = _s.MediaFor(m.ExternalId);
            m.CreatedAt ??= DateTime.Now;
            m.CreatedBy ??= r.User.Profile.UserId;
            return m;
        }
    }
}
