// Stand-in for the app's backend (not served here): pros, their customers, tasks, invoices,
// services and quotes.
using System;
using System.Collections.Generic;
using System.Linq;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using static ApiServer.Store;

namespace ApiServer
{
    public partial class Api
    {
        private void MapPro()
        {
            Map("POST /pro/ads", r =>
            {
                var d = r.Body<GetProAdsData>();
                return new GetProListResponseData { Pros = ProsOfType(d.ProviderType?.ProviderTypeId).Take(d.MaxPros > 0 ? d.MaxPros : int.MaxValue).ToList(), Media = new List<ProMediaData>() };
            });
            Map("POST /pro/search", r =>
            {
                var name = r.Body<SearchProData>().BusinessName ?? "";
                return new GetProListResponseData
                {
                    Pros = _s.Pros.Values.Where(p => p.Pro.BusinessName?.Contains(name, StringComparison.OrdinalIgnoreCase) == true).ToList(),
                    Media = new List<ProMediaData>(),
                };
            });
            Map("POST /pro/findProsWithinDistance", r =>
            {
                var d = r.Body<FindSimilarProsRequestData>();
                var (pros, next) = Page(ProsOfType(d.PropertyInfo?.ProviderTypeId), d.PagingInfo);
                return new GetProListResponseData { Pros = pros, NextId = next, Media = new List<ProMediaData>() };
            });
            Map("GET /pro/get/{proId}", r => Find(_s.Pros, r["proId"], "pro"), auth: false);
            Map("GET /pro/get/{proId}/{consumerId}", r =>
            {
                var pro = Copy(Find(_s.Pros, r["proId"], "pro"));
                var consumer = _s.Accounts.Values.FirstOrDefault(a => a.Profile.ConsumerId == r["consumerId"]) ?? throw Fail(404, "com.elsaria.user.not.found");
                pro.IsFavorite = _s.PropertiesOf(consumer.Profile.UserId).Any(p => _s.Contacts.GetValueOrDefault(p.PropertyId)?.Contains(pro.Pro.ProId) == true);
                return pro;
            }, auth: false);
            Map("POST /pro/review/list/{proId}", r =>
            {
                var all = _s.Reviews.Where(x => x.Review.ProId == r["proId"]).OrderByDescending(x => x.Review.ReviewDate).ToList();
                var (page, next) = Page(all, r.Body<PagingInfoRequestData>().PagingInfo);
                return new GetProReviewsResponseData { Reviews = page, Total = all.Count, NextId = next };
            }, auth: false);
            Map("PUT /pro/review/add", r =>
            {
                var d = r.Body<AddProReviewRequestData>();
                var pro = Find(_s.Pros, d.ProId, "pro");
                if (d.Rating < 1 || d.Rating > 5)
                {
                    throw Fail(400, new Dictionary<string, string[]> { ["rating"] = new[] { "com.elsaria.rating.invalid" } });
                }
                var review = new ProReviewData.ReviewDetails
                {
                    ReviewId = NewId(), ProId = d.ProId, ConsumerId = r.User.Profile.ConsumerId, Review = d.Review, Rating = d.Rating.ToString(),
                    Heading = d.Heading, Status = "PUBLISHED", ReviewDate = DateTime.Now,
                };
                _s.Reviews.Add(new ProReviewData { Consumer = r.User.Profile, Review = review });
                pro.Pro.Accolades ??= new AccoladesData();
                pro.Pro.Accolades.ConsumerRating = (decimal)_s.Reviews.Where(x => x.Review.ProId == d.ProId).Average(x => int.Parse(x.Review.Rating));
                return new AddProReviewResponseData { Review = review };
            });
            Map("PUT /pro/save", r =>
            {
                var d = r.Body<GetProfessionalResponseData>();
                var pro = Find(_s.Pros, d.Pro?.ProId, "pro");
                CheckPhone("phonePrimary", d.Pro.ContactInfo?.PhonePrimary);
                if (d.Pro.AvatarURL != null)
                {
                    d.Pro.AvatarMedia = _s.MediaFor(d.Pro.AvatarURL).Url;
                }
                // The plan changes through billing only.
                d.Pro.ProfileType = pro.Pro.ProfileType;
                pro.Pro = d.Pro;
                pro.Categories = d.Categories ?? pro.Categories;
                pro.Media = d.Media ?? pro.Media;
                return pro;
            });
            Map("POST /pro/invite/{propertyId}", r =>
            {
                var propertyId = Find(_s.Properties, r["propertyId"], "property").PropertyId;
                var d = r.Body<InviteProfessionalData>();
                var pro = d.ProId != null ? Find(_s.Pros, d.ProId, "pro") : _s.Pros.Values.FirstOrDefault(p => p.TempAdminEmployee.Email == _s.ByEmail(d.Email)?.Profile.Email);
                var isNew = pro == null ? "NEW" : "EXISTING";
                if (pro == null)
                {
                    Require(("businessName", d.BusinessName), ("email", d.Email));
                    var account = _s.NewAccount(d.Email, null, d.FirstName, d.LastName, d.PhoneNumber, "EMPLOYEE");
                    var proId = account.Profile.ProId = NewId();
                    pro = _s.Pros[proId] = new GetProfessionalResponseData
                    {
                        Pro = new ProfessionalData
                        {
                            ProId = proId, BusinessName = d.BusinessName, ProviderTypeIds = new List<string> { d.ProviderTypeId }, Status = "INVITED",
                            ContactInfo = new ContactData { CountryCode = d.CountryCode, PhonePrimary = d.PhoneNumber }, ProfileType = "NOT_SELECTED",
                        },
                        Categories = new List<CategoryData>(),
                        Media = new List<ProMediaData>(),
                        TempAdminEmployee = new AdminEmployeeData { ProId = proId, Email = account.Profile.Email, UserId = account.Profile.UserId },
                    };
                }
                AddContact(propertyId, pro.Pro.ProId);
                return new InviteProfessionalResponseData { IsNewPro = isNew, Invite = pro.Pro, Employee = pro.TempAdminEmployee };
            });
            Map("GET /pro/totals/{professionalId}", r =>
            {
                var id = r["professionalId"];
                var tasks = _s.Tasks.Values.Where(t => t.ProId == id).ToList();
                var invoices = _s.Invoices.Values.Where(i => i.ProId == id).ToList();
                var quotes = _s.Quotes.Values.Where(q => q.ProId == id).ToList();
                return new ProTotalsData
                {
                    CustomerCount = _s.Customers.Values.Count(c => c.ProId == id),
                    TaskOpenCount = tasks.Count(t => t.Status == "OPEN"),
                    TaskDoneCount = tasks.Count(t => t.Status == "DONE"),
                    InvoiceDraftCount = invoices.Count(i => State(i) == "draft"),
                    InvoiceSendCount = invoices.Count(i => State(i) == "sent"),
                    InvoicePaidCount = invoices.Count(i => State(i) == "paid"),
                    QuoteReceivedCount = quotes.Count(q => q.Status == "REQUESTED"),
                    QuoteQuotedCount = quotes.Count(q => q.Status == "QUOTED"),
                    QuoteAcceptedCount = quotes.Count(q => q.Status == "ACCEPTED"),
                    QuoteReceivedNotViewedCount = quotes.Count(q => q.Status == "REQUESTED" && !q.Viewed),
                };
            });
            Map("POST /pro/category/search", r =>
            {
                var text = r.Body<SearchCategoriesRequestData>().SearchString ?? "";
                return new SearchCategoriesResponseData { Categories = _s.Categories().Where(c => c.Name.Contains(text, StringComparison.OrdinalIgnoreCase)).ToList() };
            });
            Map("POST /pro/clients", r =>
            {
                var d = r.Body<GetProClientsRequestData>();
                var clients = _s.Customers.Values.Where(c => c.ProId == d.ProId).ToList();
                return new GetProClientsResponseData
                {
                    Clients = clients.Take(d.Limit > 0 ? d.Limit : int.MaxValue).Select(c => new GetProClientsResponseData.ProClient { Profile = _s.Accounts[c.ConsumerUserId].Profile }).ToList(),
                    Total = clients.Count,
                };
            });

            Map("POST /pro/customers/get", r =>
            {
                var d = r.Body<GetProCustomersRequestData>();
                var proId = Or(d.ProId, r.User.Profile.ProId);
                var (page, next) = Page(_s.Customers.Values.Where(c => c.ProId == proId).OrderBy(c => c.FirstName).ThenBy(c => c.LastName), d.PagingInfo);
                page.ForEach(c => c.IsRegisteredUser = _s.Accounts[c.ConsumerUserId].Password != null);
                return new GetProCustomersResponseData { Customers = page, NextId = next };
            });
            Map("PUT /pro/customer/save", r => new SaveProCustomerResponseData { Customers = _s.SaveCustomer(Set(r.Body<ProCustomerData>(), c => c.ProId = Or(c.ProId, r.User.Profile.ProId))) });
            Map("POST /pro/customer/get", r =>
            {
                var d = r.Body<GetProCustomerRequestData>();
                var customer = _s.Customers.Values.FirstOrDefault(c => c.ProId == d.ProId && c.ConsumerId == d.ConsumerId);
                if (customer == null)
                {
                    // Someone who asked the pro for a quote but is no customer yet.
                    var p = (_s.Accounts.Values.FirstOrDefault(a => d.ConsumerId != null && a.Profile.ConsumerId == d.ConsumerId) ?? throw Fail(404, "com.elsaria.customer.not.found")).Profile;
                    customer = new ProCustomerData
                    {
                        ProId = d.ProId, ConsumerId = p.ConsumerId, ConsumerUserId = p.UserId, FirstName = p.FirstName, LastName = p.LastName,
                        Email = p.Email, Phone = p.Phone, Address = p.Address ?? new AddressData(), AvatarMedia = p.AvatarMedia,
                    };
                }
                customer.IsRegisteredUser = _s.Accounts[customer.ConsumerUserId].Password != null;
                return new GetProCustomerResponseData { Customer = customer };
            });

            Map("POST /task/status/update", r =>
            {
                var d = r.Body<UpdateTaskStatusRequestData>();
                var task = Find(_s.Tasks, d.TaskId, "task");
                Require(("status", d.Status));
                task.Status = d.Status;
                task.LastUpdated = DateTime.Now;
                task.LastUpdatedBy = r.User.Profile.UserId;
                return new UpdateTaskStatusResponseData { Status = task.Status };
            });
            Map("POST /pro/task/status/list", r =>
            {
                var d = r.Body<GetTasksForStatusRequestData>();
                var proId = Or(d.ProId, r.User.Profile.ProId);
                return TaskPage(t => t.ProId == proId && Match(d.Status, t.Status), d.PagingInfo);
            });
            Map("PUT /task/media/saveProTaskWithMedia", r => _s.SaveTask(r.User, r.Body<ElsaRiaTask>(), true));
            Map("PUT /task/media/saveConsumerTaskWithMedia", r => _s.SaveTask(r.User, r.Body<ElsaRiaTask>(), false));
            Map("POST /task/list/forconsumerandassignedpro/inprogress", r => CustomerTasks(r, "OPEN"));
            Map("POST /task/list/forconsumerandassignedpro/completed", r => CustomerTasks(r, "DONE"));
            Map("POST /task/list/forconsumerandassignedpro/all", r => CustomerTasks(r, null));
            Map("GET /task/filter/{propertyId}", r =>
            {
                var propertyId = Find(_s.Properties, r["propertyId"], "property").PropertyId;
                var tasks = _s.Tasks.Values.Where(t => t.PropertyId == propertyId).ToList();
                return new GetTaskFilterResponseData
                {
                    Pros = ContactsOf(propertyId).Select(p => p.Pro).ToList(),
                    Consumers = _s.Family[propertyId].Select(id => _s.Accounts[id].Profile).ToList(),
                    Categories = _s.Categories().Where(c => tasks.Any(t => t.CategoryId == c.CategoryId)).ToList(),
                };
            });
            Map("POST /task/hirePro", r =>
            {
                var d = r.Body<ElsaRiaTaskWrapper>().Task ?? throw Fail(400, "com.elsaria.field.required");
                var pro = Find(_s.Pros, d.ProId, "pro");
                var task = d.TaskId == null ? _s.SaveTask(r.User, d, false) : Find(_s.Tasks, d.TaskId, "task");
                task.ProId = pro.Pro.ProId;
                task.AssignedUserId = pro.TempAdminEmployee.UserId;
                task.RelatedInfo.AssignedUserProId = pro.Pro.ProId;
                task.RelatedInfo.AssignedUserName = pro.Pro.BusinessName;
                task.LastUpdated = DateTime.Now;
                return task;
            });

            Map("POST /invoice/draft/list", r => ProInvoices(r, "draft"));
            Map("POST /invoice/sent/list", r => ProInvoices(r, "sent"));
            Map("POST /invoice/paid/list", r => ProInvoices(r, "paid"));
            Map("POST /invoice/unpaid/list", r => ProInvoices(r, "unpaid"));
            Map("POST /invoice/save", r =>
            {
                var i = r.Body<ElsaRiaInvoice>();
                var old = i.InvoiceId == null ? null : Find(_s.Invoices, i.InvoiceId, "invoice");
                i.InvoiceId ??= NewId();
                i.ProId = Or(i.ProId, r.User.Profile.ProId);
                i.Number = Or(i.Number, old?.Number ?? (_s.Invoices.Values.Count(x => x.ProId == i.ProId) + 1).ToString("D4"));
                i.NumberFormat = Or(i.NumberFormat, "#" + i.Number);
                i.Date ??= old?.Date ?? DateTime.Now;
                i.SendDate ??= old?.SendDate ?? i.PaidDate;
                i.LastUpdated = DateTime.Now;
                i.InvoiceLine.ForEach(l => Set(l, x => x.InvoiceLineId = Or(x.InvoiceLineId, NewId())).InvoiceId = i.InvoiceId);
                var customer = _s.Customers.Values.FirstOrDefault(c => c.ProId == i.ProId && c.ConsumerId == i.ConsumerId);
                i.CustomerName = customer == null ? i.CustomerName : $"{customer.FirstName} {customer.LastName}";
                i.InvoiceLineDescription = string.Join(", ", i.InvoiceLine.Select(l => l.Description));
                return _s.Invoices[i.InvoiceId] = i;
            });
            Map("GET /invoice/precannedservice/all", r => _s.Data.PrecannedServices);
            Map("GET /invoice/proservices/{proId}", r =>
            {
                var proId = r["proId"];
                var own = _s.Services.Values.Where(s => s.ProId == proId).ToList();
                return own.Concat(_s.Data.PrecannedServices.Where(p => !own.Any(s => s.ServiceId == p.ServiceId))
                    .Select(p => new ProService { ProId = proId, ServiceId = p.ServiceId, Description = p.Description, Details = p.Details, Quantity = 1 })).ToList();
            });
            Map("POST /invoice/proservice/save", r => _s.SaveService(Set(r.Body<ProService>(), s => s.ProId = Or(s.ProId, r.User.Profile.ProId))));
            Map("DELETE /invoice/proservices/remove", r => r.Body<RemoveServiceRequestData>().ProServiceIds?.Count(id => _s.Services.Remove(id)));
            Map("POST /invoice/consumerinvoices", r =>
            {
                var d = r.Body<GetConsumerInvoicesRequestData>();
                return InvoicePage(i => i.ProId == d.ProId && i.ConsumerId == d.ConsumerId, d.PagingInfo);
            });
            Map("DELETE /invoice/remove", r => r.Body<RemoveInvoiceRequestData>().InvoiceIds?.Count(id => _s.Invoices.Remove(id)));
            Map("GET /invoice/pdf/send/{invoiceId}", r =>
            {
                var invoice = Find(_s.Invoices, r["invoiceId"], "invoice");
                var email = _s.Accounts.Values.FirstOrDefault(a => a.Profile.ConsumerId == invoice.ConsumerId)?.Profile.Email;
                Require(("email", email));
                invoice.SendDate ??= DateTime.Now;
                _s.SentInvoices.Add((email, invoice.InvoiceId, InvoicePdf(invoice)));
                return "ok";
            });
            Map("GET /invoice/pdf/{invoiceId}", r => InvoicePdf(Find(_s.Invoices, r["invoiceId"], "invoice")));
            Map("POST /invoice/draftforconsumer/list", r =>
            {
                var d = r.Body<GetConsumerInvoicesRequestData>();
                return InvoicePage(i => i.ProId == d.ProId && i.ConsumerId == d.ConsumerId && State(i) == "draft", d.PagingInfo);
            });
            Map("POST /invoice/consumer/type", r =>
            {
                var d = r.Body<GetConsumerInvoicesForTypeRequestData>();
                var consumerId = Or(d.ConsumerId, r.User.Profile.ConsumerId);
                var type = d.InvoiceType?.ToLowerInvariant();
                var (page, next) = Page(_s.Invoices.Values.Where(i => i.ConsumerId == consumerId && State(i) != "draft" && (string.IsNullOrEmpty(type) || type == "all" || InState(i, type)))
                    .OrderByDescending(i => i.Date), d.PagingInfo);
                return new GetConsumerInvoicesForTypeResponseData
                {
                    ConsumerInvoices = page.Select(i => new ElsaRiaConsumerInvoice
                    {
                        Invoice = i, BusinessName = _s.Pros.GetValueOrDefault(i.ProId)?.Pro.BusinessName, Description = i.InvoiceLineDescription,
                    }).ToList(),
                    NextId = next,
                    PaymentMethodData = _s.PaymentMethods.GetValueOrDefault(r.User.Profile.UserId),
                };
            });

            Map("POST /quote/pro/status", r =>
            {
                var d = r.Body<GetQuotesForStatusRequestData>();
                var proId = Or(d.ProId, r.User.Profile.ProId);
                var (page, next) = Page(_s.Quotes.Values.Where(q => q.ProId == proId && Match(d.Status, q.Status)).OrderByDescending(q => q.QuoteRequested), d.PagingInfo);
                return new GetQuotesResponseData { Quotes = page.Select(q => new ElsaRiaQuote { Quote = q, Task = TaskForPro(q) }).ToList(), NextId = next };
            });
            Map("POST /quote/viewed/{quoteId}", r => new UpdateQuoteViewedResponseData { viewed = Find(_s.Quotes, r["quoteId"], "quote").Viewed = true });
            Map("PUT /quote/save", r =>
            {
                var d = r.Body<Quote>();
                var old = d.QuoteId == null ? null : Find(_s.Quotes, d.QuoteId, "quote");
                if (old?.Status == "ACCEPTED" || old?.Status == "DECLINED")
                {
                    throw Fail(400, "com.elsaria.quote.not.editable.error");
                }
                Find(_s.Tasks, Or(d.TaskId, old?.TaskId), "task");
                d.QuoteId ??= NewId();
                d.TaskId = Or(d.TaskId, old?.TaskId);
                d.ProId = Or(old?.ProId, r.User.Profile.ProId);
                d.QuoteRequested ??= old?.QuoteRequested;
                d.Viewed |= old?.Viewed == true;
                d.Status = Or(d.Status, old?.Status ?? "QUOTED");
                d.QuoteSend ??= d.Status == "QUOTED" ? DateTime.Now : null;
                _s.Quotes[d.QuoteId] = d;
                return new SaveQuoteRequestData { QuoteData = d };
            });
            Map("DELETE /quote/{quoteId}", r =>
            {
                Find(_s.Quotes, r["quoteId"], "quote").Status = "DELETED_BY_PRO";
                return new DeleteQuoteResponseData { Result = true };
            });
            Map("GET /quote/received/{propertyId}", r =>
            {
                var propertyId = Find(_s.Properties, r["propertyId"], "property").PropertyId;
                return new GetTasksAndQuotesResponseData
                {
                    Tasks = _s.Tasks.Values.Where(t => t.PropertyId == propertyId)
                        .Select(t => new ElsaRiaTaskAndQuotes { Task = t, Quotes = QuotesOf(t.TaskId, q => q.QuoteSend != null && q.Status != "DELETED_BY_PRO") })
                        .Where(x => x.Quotes.Count > 0).ToList(),
                };
            });
            Map("POST /quote/selectedtime/save", r =>
            {
                var d = r.Body<SaveQuoteSelectedTimeRequest>();
                var quote = Find(_s.Quotes, d.QuoteId, "quote");
                quote.SelectedTime = d.SelectedTime;
                quote.Status = "ACCEPTED";
                return new SaveQuoteSelectedTimeResponse { Updated = true };
            });
            Map("GET /quotes/pros/{taskId}", r => new GetQuotesForTaskResponseData { QuotesAndPro = QuotesOf(Find(_s.Tasks, r["taskId"], "task").TaskId, q => true) });
            Map("POST /quote/requestfrompro", r =>
            {
                var d = r.Body<RequestProToQuoteRequest>();
                return new GetQuotesResponseData { Quotes = new List<ElsaRiaQuote> { _s.RequestQuote(d.TaskId, d.ProId) } };
            });
            Map("GET /quote/consumer/unreadcount/{propertyId}", r =>
            {
                var propertyId = Find(_s.Properties, r["propertyId"], "property").PropertyId;
                return new GetConsumerUnreadQuoteCountResponseData { unreadQuotes = _s.Quotes.Values.Count(q => q.Status == "QUOTED" && _s.Tasks[q.TaskId].PropertyId == propertyId) };
            });
        }

        private IEnumerable<GetProfessionalResponseData> ProsOfType(string providerTypeId) =>
            _s.Pros.Values.Where(p => string.IsNullOrEmpty(providerTypeId) || p.Pro.ProviderTypeIds?.Contains(providerTypeId) == true);

        private List<GetProfessionalResponseData> ContactsOf(string propertyId) =>
            (_s.Contacts.GetValueOrDefault(propertyId) ?? new List<string>()).Select(id => _s.Pros[id]).ToList();

        private void AddContact(string propertyId, string proId)
        {
            var contacts = _s.Contacts.TryGetValue(propertyId, out var list) ? list : _s.Contacts[propertyId] = new List<string>();
            if (!contacts.Contains(proId))
            {
                contacts.Add(proId);
            }
        }

        private GetTasksResponseData TaskPage(Func<ElsaRiaTask, bool> filter, PagingInfo paging)
        {
            var (page, next) = Page(_s.Tasks.Values.Where(filter).OrderByDescending(t => t.Created), paging);
            return new GetTasksResponseData { Tasks = page, NextId = next };
        }

        private GetTasksResponseData CustomerTasks(Req r, string status)
        {
            var d = r.Body<GetTasksForCustomerRequestData>();
            var proId = Or(d.ProId, r.User.Profile.ProId);
            return TaskPage(t => t.ProId == proId && t.RelatedInfo?.ConsumerId == d.ConsumerId && Match(status, t.Status), d.PagingInfo);
        }

        private GetInvoicesResponseData InvoicePage(Func<ElsaRiaInvoice, bool> filter, PagingInfo paging)
        {
            var (page, next) = Page(_s.Invoices.Values.Where(filter).OrderByDescending(i => i.Date), paging);
            return new GetInvoicesResponseData { Invoices = page, NextId = next };
        }

        private GetInvoicesResponseData ProInvoices(Req r, string state)
        {
            var d = r.Body<GetInvoiceRequestData>();
            var proId = Or(d.ProId, r.User.Profile.ProId);
            return InvoicePage(i => i.ProId == proId && InState(i, state), d.PagingInfo);
        }

        /// <summary>
        /// A quote's task as its pro sees it: whether the owner is already the pro's customer.
        /// </summary>
        private ElsaRiaTask TaskForPro(Quote quote)
        {
            var task = Copy(_s.Tasks[quote.TaskId]);
            task.RelatedInfo.OwnerIsExistingCustomer = _s.Customers.Values.Any(c => c.ProId == quote.ProId && c.ConsumerId == task.RelatedInfo.ConsumerId);
            return task;
        }

        private List<QuoteProAndEmployee> QuotesOf(string taskId, Func<Quote, bool> filter) =>
            _s.Quotes.Values.Where(q => q.TaskId == taskId && filter(q))
                .Select(q => new QuoteProAndEmployee { Quote = q, Pro = _s.Pros[q.ProId].Pro, Employee = _s.Pros[q.ProId].TempAdminEmployee }).ToList();

        private static byte[] InvoicePdf(ElsaRiaInvoice i)
        {
            var lines = new List<string> { "Invoice " + i.Number, $"Date: {i.Date:yyyy-MM-dd}", "Customer: " + i.CustomerName, "" };
            lines.AddRange(i.InvoiceLine.Select(l => $"{l.Description}   x {Or(l.Quantity, "1")}   {l.Price:0.00}"));
            lines.Add("");
            if (i.Discount != 0)
            {
                lines.Add($"Discount: {i.Discount:0.##}{(i.DiscountType == "PERCENTAGE" ? " %" : "")}");
            }
            lines.Add($"Total: {i.Total:0.00}");
            if (i.PaidDate != null)
            {
                lines.Add($"Paid {i.PaidDate:yyyy-MM-dd} by {i.PaymentType}");
            }
            return Pdf(lines);
        }
    }
}
