// Stand-in for the app's backend (not served here): the server's in-memory data, its static data
// file and seed, and the operations that both the routes and the seed use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Ideas;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using sollalix.Models;

namespace ApiServer
{
    public class Account
    {
        public ConsumerProfileData Profile { get; set; }
        public string Password { get; set; }
        public UserPreferencesData Preferences { get; set; }
    }

    public class Upload
    {
        public string Url { get; set; }
        public string Secret { get; set; }
        public string ContentType { get; set; }
        public byte[] Bytes { get; set; }
    }

    /// <summary>
    /// What data.json holds: the server's static lists and a small seed.
    /// </summary>
    public class Data
    {
        public List<ProviderTypeWithCategories> ProviderTypes { get; set; }
        public List<PropertyType> PropertyTypes { get; set; }
        public List<SpaceType> SpaceTypes { get; set; }
        public List<string> HomeWizardSpaceTypes { get; set; }
        public List<PaymentPlanData> PaymentPlans { get; set; }
        public List<PrecannedService> PrecannedServices { get; set; }
        public List<SuggestedTaskData> SuggestedTasks { get; set; }
        public List<IdeaData> Ideas { get; set; }
        public Seed Seed { get; set; }
    }

    public class Seed
    {
        public SignUpRequestData Pro { get; set; }
        public List<ProCustomerData> Customers { get; set; }
        public List<ProService> Services { get; set; }
        public ConsumerSignUpRequestData Consumer { get; set; }
        public PropertyData Property { get; set; }
        public ElsaRiaTask Task { get; set; }
    }

    public class Store
    {
        /// <summary>
        /// Billing answers declined until a test's own call sets paid; no route or setting does.
        /// </summary>
        public static bool Paid { get; private set; }

        public static void SetPaid(bool paid)
        {
            Paid = paid;
        }

        public Data Data { get; }
        public Dictionary<string, Account> Accounts { get; } = new Dictionary<string, Account>();
        public Dictionary<string, (Account Account, long ExpiresOn)> Tokens { get; } = new Dictionary<string, (Account, long)>();
        public Dictionary<string, PlatformDeviceInfo> Devices { get; } = new Dictionary<string, PlatformDeviceInfo>();
        public List<string> ResetRequests { get; } = new List<string>();
        public Dictionary<string, GetProfessionalResponseData> Pros { get; } = new Dictionary<string, GetProfessionalResponseData>();
        public List<ProReviewData> Reviews { get; } = new List<ProReviewData>();
        public Dictionary<string, ProCustomerData> Customers { get; } = new Dictionary<string, ProCustomerData>();
        public Dictionary<string, ElsaRiaTask> Tasks { get; } = new Dictionary<string, ElsaRiaTask>();
        public Dictionary<string, Quote> Quotes { get; } = new Dictionary<string, Quote>();
        public Dictionary<string, ElsaRiaInvoice> Invoices { get; } = new Dictionary<string, ElsaRiaInvoice>();
        public List<(string Email, string InvoiceId, byte[] Pdf)> SentInvoices { get; } = new List<(string, string, byte[])>();
        public Dictionary<string, ProService> Services { get; } = new Dictionary<string, ProService>();
        public Dictionary<string, JObject> PayoutAccounts { get; } = new Dictionary<string, JObject>();
        public Dictionary<string, PaymentMethodData> PaymentMethods { get; } = new Dictionary<string, PaymentMethodData>();
        public List<TransactionHistoryData> Transactions { get; } = new List<TransactionHistoryData>();
        public Dictionary<string, PropertyData> Properties { get; } = new Dictionary<string, PropertyData>();
        public Dictionary<string, List<string>> Family { get; } = new Dictionary<string, List<string>>();
        public Dictionary<string, List<string>> Contacts { get; } = new Dictionary<string, List<string>>();
        public Dictionary<string, PropertySpaceType> Spaces { get; } = new Dictionary<string, PropertySpaceType>();
        public Dictionary<string, ConsumerProviderTypeData> Providers { get; } = new Dictionary<string, ConsumerProviderTypeData>();
        public Dictionary<string, HashSet<string>> Favorites { get; } = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, SaveProjectData> Projects { get; } = new Dictionary<string, SaveProjectData>();
        public Dictionary<string, Upload> Uploads { get; } = new Dictionary<string, Upload>();
        public Dictionary<string, ChatResponse> Conversations { get; } = new Dictionary<string, ChatResponse>();
        public List<ChatOfflineMessageRequestData> OfflineMessages { get; } = new List<ChatOfflineMessageRequestData>();

        public Store()
        {
            using (var reader = new StreamReader(typeof(Store).Assembly.GetManifestResourceStream("data.json")))
            {
                Data = JsonConvert.DeserializeObject<Data>(reader.ReadToEnd(), Api.Settings);
            }
            var seed = Data.Seed;
            var proId = SignUpPro(seed.Pro).Profile.ProId;
            Pros[proId].Pro.ProfileType = "FREEMIUM";
            seed.Customers.ForEach(c => SaveCustomer(Set(c, x => x.ProId = proId)));
            seed.Services.ForEach(s => SaveService(Set(s, x => x.ProId = proId)));
            var consumer = SignUpConsumer(seed.Consumer);
            seed.Task.PropertyId = SaveProperty(consumer, seed.Property).PropertyId;
            RequestQuote(SaveTask(consumer, seed.Task, false).TaskId, proId);
        }

        public static string NewId() => Guid.NewGuid().ToString();

        public static string Or(string value, string fallback) => string.IsNullOrEmpty(value) ? fallback : value;

        public static bool Match(string filter, string value) => string.IsNullOrEmpty(filter) || filter == value;

        public static ApiError Fail(int code, object error) => new ApiError(code, error);

        public static T Set<T>(T item, Action<T> change)
        {
            change(item);
            return item;
        }

        public static T Copy<T>(T item) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(item, Api.Settings), Api.Settings);

        public static T Find<T>(Dictionary<string, T> items, string id, string what) =>
            id != null && items.TryGetValue(id, out var item) ? item : throw Fail(404, $"com.elsaria.{what}.not.found");

        /// <summary>
        /// Answers every missing field at once, each with its own message.
        /// </summary>
        public static void Require(params (string Field, string Value)[] fields)
        {
            var missing = fields.Where(f => string.IsNullOrWhiteSpace(f.Value)).ToDictionary(f => f.Field, f => new[] { "com.elsaria.field.required" });
            if (missing.Count > 0)
            {
                throw Fail(400, missing);
            }
        }

        public static void CheckPhone(string field, string phone)
        {
            if (!string.IsNullOrEmpty(phone) && phone.Count(char.IsDigit) < 10)
            {
                throw Fail(400, new Dictionary<string, string[]> { [field] = new[] { "com.elsaria.phone.invalid" } });
            }
        }

        public static void RequirePaid()
        {
            if (!Paid)
            {
                throw Fail(402, "com.elsaria.payment.declined");
            }
        }

        public static string State(ElsaRiaInvoice invoice) => invoice.PaidDate != null ? "paid" : invoice.SendDate != null ? "sent" : "draft";

        public static bool InState(ElsaRiaInvoice invoice, string state) => state == "unpaid" ? invoice.PaidDate == null : State(invoice) == state;

        public Account UserFor(string token) =>
            token != null && Tokens.TryGetValue(token, out var t) && t.ExpiresOn > DateTimeOffset.Now.ToUnixTimeMilliseconds() ? t.Account : null;

        public AuthInfoData IssueToken(Account account)
        {
            var auth = new AuthInfoData { AuthToken = NewId(), ExpiresOn = DateTimeOffset.Now.AddDays(30).ToUnixTimeMilliseconds() };
            Tokens[auth.AuthToken] = (account, auth.ExpiresOn);
            return auth;
        }

        public Account ByEmail(string email) =>
            string.IsNullOrEmpty(email) ? null : Accounts.Values.FirstOrDefault(a => string.Equals(a.Profile.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// A new account, or one made earlier for an invited or added user without a password,
        /// which the sign-up claims. A password-less account is INVITED and cannot sign in.
        /// </summary>
        public Account NewAccount(string email, string password, string firstName, string lastName, string phone, string userType)
        {
            var account = ByEmail(email);
            if (account?.Password != null)
            {
                throw Fail(409, "com.elsaria.user.already.exists");
            }
            account ??= new Account { Profile = new ConsumerProfileData { UserId = NewId() } };
            var p = account.Profile;
            account.Password = password;
            account.Preferences ??= new UserPreferencesData
            {
                UserId = p.UserId, NotifyScheduleReminders = true, NotifyNewScheduleTask = true, NotifyTaskAssignedToMe = true,
                NotifyCompleteMyTasks = true, NotifyChatMessageReceived = true, NotifyQuoteReceived = true,
            };
            p.Email = email?.Trim();
            p.Phone = phone;
            p.UserType = userType;
            p.Status = password == null ? "INVITED" : "REGISTERED";
            SetNames(account, firstName, lastName);
            Accounts[p.UserId] = account;
            return account;
        }

        public static void SetNames(Account account, string firstName, string lastName)
        {
            account.Profile.FirstName = Or(firstName, account.Profile.FirstName);
            account.Profile.LastName = Or(lastName, account.Profile.LastName);
            account.Profile.FullName = $"{account.Profile.FirstName} {account.Profile.LastName}".Trim();
        }

        public void ChangeEmail(Account account, string email)
        {
            var other = ByEmail(email);
            if (other != null && other != account)
            {
                throw Fail(409, "com.elsaria.user.already.exists");
            }
            account.Profile.Email = Or(email?.Trim(), account.Profile.Email);
        }

        public Account SignUpPro(SignUpRequestData d)
        {
            Require(("firstName", d.FirstName), ("lastName", d.LastName), ("email", d.Email), ("password", d.Password), ("businessName", d.BusinessName));
            CheckPhone("primaryPhone", d.PrimaryPhone);
            CheckPhone("otherPhone", d.OtherPhone);
            var account = NewAccount(d.Email, d.Password, d.FirstName, d.LastName, d.PrimaryPhone, "EMPLOYEE");
            account.Profile.Role = "ADMINISTRATOR";
            var proId = account.Profile.ProId ??= NewId();
            Pros[proId] = new GetProfessionalResponseData
            {
                Pro = new ProfessionalData
                {
                    ProId = proId,
                    ProviderTypeIds = new List<string> { d.ProviderTypeId },
                    BusinessName = d.BusinessName,
                    address = new AddressData { Street = d.Street, Suburb = d.Suburb, City = d.City, State = d.State, Zip = d.Zip, CountryName = d.CountryName, CountryCode = d.CountryCode },
                    Coordinates = d.LocationData,
                    ContactInfo = new ContactData { CountryCode = d.CountryCode, PhonePrimary = d.PrimaryPhone, PhoneOther = d.OtherPhone },
                    Accolades = new AccoladesData(),
                    ProfileType = "NOT_SELECTED",
                    Status = "REGISTERED",
                },
                Categories = Categories().Where(c => d.CategoryId?.Contains(c.CategoryId) == true).ToList(),
                Media = new List<ProMediaData>(),
                TempAdminEmployee = new AdminEmployeeData { ProId = proId, Email = account.Profile.Email, UserId = account.Profile.UserId },
            };
            return account;
        }

        public Account SignUpConsumer(ConsumerSignUpRequestData d)
        {
            Require(("firstName", d.FirstName), ("lastName", d.LastName), ("email", d.Email), ("password", d.Password));
            CheckPhone("phone", d.Phone);
            var account = NewAccount(d.Email, d.Password, d.FirstName, d.LastName, d.Phone, "CONSUMER");
            account.Profile.ConsumerId ??= NewId();
            return account;
        }

        public List<CategoryData> Categories() =>
            Data.ProviderTypes.SelectMany(p => p.Categories).GroupBy(c => c.CategoryId).Select(g => new CategoryData { CategoryId = g.Key, Name = g.First().Name }).ToList();

        /// <summary>
        /// A customer joins the consumer of its id or email, or a new password-less consumer.
        /// </summary>
        public ProCustomerData SaveCustomer(ProCustomerData c)
        {
            CheckPhone("phone", c.Phone);
            var consumer = Accounts.Values.FirstOrDefault(a => c.ConsumerId != null && a.Profile.ConsumerId == c.ConsumerId)
                ?? Accounts.Values.FirstOrDefault(a => a.Profile.ConsumerId != null && a == ByEmail(c.Email))
                ?? NewAccount(c.Email, null, c.FirstName, c.LastName, c.Phone, "CONSUMER");
            c.ConsumerId = consumer.Profile.ConsumerId ??= NewId();
            c.ConsumerUserId = consumer.Profile.UserId;
            c.ProCustomerId = Or(c.ProCustomerId, Customers.Values.FirstOrDefault(x => x.ProId == c.ProId && x.ConsumerId == c.ConsumerId)?.ProCustomerId ?? NewId());
            Customers[c.ProCustomerId] = c;
            return c;
        }

        public ProService SaveService(ProService s)
        {
            Require(("description", s.Description));
            s.ProServiceId = Or(s.ProServiceId, NewId());
            s.Status ??= "ACTIVE";
            Services[s.ProServiceId] = s;
            return s;
        }

        public PropertyData SaveProperty(Account user, PropertyData p)
        {
            var old = p.PropertyId == null ? null : Find(Properties, p.PropertyId, "property");
            p.PropertyId ??= NewId();
            p.UserId = old?.UserId ?? user.Profile.UserId;
            p.Role ??= "OWNER";
            if (p.ExternalMediaId != null)
            {
                p.AvatarMedia = MediaFor(p.ExternalMediaId).Url;
            }
            Properties[p.PropertyId] = p;
            Family.TryAdd(p.PropertyId, new List<string> { p.UserId });
            return p;
        }

        public List<PropertyData> PropertiesOf(string userId) => Properties.Values.Where(p => Family[p.PropertyId].Contains(userId)).ToList();

        /// <summary>
        /// A pro's task names its customer's consumer; a consumer's task its property and owner.
        /// </summary>
        public ElsaRiaTask SaveTask(Account user, ElsaRiaTask t, bool forPro)
        {
            Require(("name", t.Name));
            var old = t.TaskId == null ? null : Find(Tasks, t.TaskId, "task");
            var now = DateTime.Now;
            t.TaskId ??= NewId();
            t.Created = old?.Created ?? now;
            t.CreatedBy = old?.CreatedBy ?? user.Profile.UserId;
            t.LastUpdated = now;
            t.LastUpdatedBy = user.Profile.UserId;
            t.Status ??= "OPEN";
            t.RelatedInfo ??= new TaskRelatedData();
            if (forPro)
            {
                t.ProId = Or(t.ProId, user.Profile.ProId);
                t.TaskType ??= "PRO_TASK";
                var customer = Customers.Values.FirstOrDefault(c => c.ProId == t.ProId && c.ConsumerId == t.RelatedInfo.ConsumerId);
                t.RelatedInfo.OwnerIsExistingCustomer = customer != null;
                t.RelatedInfo.ConsumerUserId = customer?.ConsumerUserId;
                t.RelatedInfo.OwnerName = t.OwnerName = customer == null ? t.OwnerName : $"{customer.FirstName} {customer.LastName}";
            }
            else
            {
                Find(Properties, t.PropertyId, "property");
                t.RelatedInfo.ConsumerId = Or(t.RelatedInfo.ConsumerId, user.Profile.ConsumerId);
                t.RelatedInfo.ConsumerUserId = Or(t.RelatedInfo.ConsumerUserId, user.Profile.UserId);
                t.RelatedInfo.OwnerName = t.OwnerName = Or(t.OwnerName, user.Profile.FullName);
            }
            foreach (var m in t.RelatedInfo.TaskMedia)
            {
                m.Id = Or(m.Id, NewId());
                m.Media = MediaFor(m.ExternalId);
                m.CreatedAt ??= now;
                m.CreatedBy ??= user.Profile.UserId;
            }
            t.RelatedInfo.QuotesTotal = Quotes.Values.Count(q => q.TaskId == t.TaskId);
            Tasks[t.TaskId] = t;
            return t;
        }

        public ElsaRiaQuote RequestQuote(string taskId, string proId)
        {
            var task = Find(Tasks, taskId, "task");
            Find(Pros, proId, "pro");
            var quote = Quotes.Values.FirstOrDefault(q => q.TaskId == taskId && q.ProId == proId && q.Status != "DELETED_BY_PRO");
            if (quote == null)
            {
                quote = new Quote { QuoteId = NewId(), TaskId = taskId, ProId = proId, Status = "REQUESTED", QuoteRequested = DateTime.Now };
                Quotes[quote.QuoteId] = quote;
                task.QuoteRequested ??= quote.QuoteRequested;
                task.RelatedInfo.QuotesTotal = Quotes.Values.Count(q => q.TaskId == taskId);
            }
            return new ElsaRiaQuote { Quote = quote, Task = task };
        }

        /// <summary>
        /// An upload slot at /api/v1/media/{id}, reached with the cookie its signed URL carries.
        /// </summary>
        public SignedResourceUrl NewUpload(string baseUrl, string contentType)
        {
            var id = NewId();
            Uploads[id] = new Upload { Url = $"{baseUrl}/api/v1/media/{id}", Secret = NewId(), ContentType = contentType };
            return MediaFor(id);
        }

        /// <summary>
        /// The signed links of an upload, the media of an idea, or a bare id.
        /// </summary>
        public SignedResourceUrl MediaFor(string externalId)
        {
            if (externalId != null && Uploads.TryGetValue(externalId, out var u))
            {
                var url = new SignedCookieUrl { RawUrl = u.Url, Cookies = new List<string> { "HkSig=" + u.Secret } };
                return new SignedResourceUrl { Url = url, ThumbnailUrl = url, ExternalId = externalId, ShareUrl = u.Url };
            }
            return Data.Ideas.FirstOrDefault(i => i.IdeaId == externalId)?.Media ?? new SignedResourceUrl { ExternalId = externalId };
        }
    }
}
