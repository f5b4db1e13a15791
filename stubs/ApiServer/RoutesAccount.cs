// Stand-in for the app's backend (not served here): accounts, static data, billing, payouts,
// uploads and chat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.MediaStorage;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.User;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using sollalix.Models;
using static ApiServer.Store;

namespace ApiServer
{
    public partial class Api
    {
        private void MapAccount()
        {
            Map("POST /user/signin", r =>
            {
                var d = r.Body<LoginRequestData>();
                Require(("email", d.Email), ("password", d.Password));
                var account = _s.ByEmail(d.Email);
                if (account?.Password == null || account.Password != d.Password)
                {
                    throw Fail(401, "com.elsaria.auth.failed");
                }
                return new LoginResponseMessageData { AuthInfo = _s.IssueToken(account), UserProfile = account.Profile };
            }, auth: false);
            Map("POST /password/resetlink", r =>
            {
                var email = r.Body<ResetPasswordRequestData>().Email;
                _s.ResetRequests.Add((_s.ByEmail(email) ?? throw Fail(404, "com.elsaria.user.not.found")).Profile.Email);
                return "com.elsaria.reset.email.sent";
            }, auth: false);
            Map("POST /password/change", r =>
            {
                var d = r.Body<ChangePasswordRequestData>();
                if (d.CurrentPassword != r.User.Password)
                {
                    throw Fail(400, "com.elsaria.current.password.invalid");
                }
                Require(("newPassword", d.NewPassword));
                r.User.Password = d.NewPassword;
                return "ok";
            });
            Map("PUT /pro/signup", r =>
            {
                var account = _s.SignUpPro(r.Body<SignUpRequestData>());
                return new SignUpResponseMessageData { AuthInfo = _s.IssueToken(account), UserProfile = account.Profile };
            }, auth: false);
            Map("PUT /consumer/signup", r =>
            {
                var account = _s.SignUpConsumer(r.Body<ConsumerSignUpRequestData>());
                return new ConsumerSignUpResponseMessageData { AuthInfo = _s.IssueToken(account), UserProfile = account.Profile };
            }, auth: false);
            Map("DELETE /user/signOut", r =>
            {
                var deviceId = r.Body<SignOutRequestData>().DeviceId;
                _s.Tokens.Remove(r.Token);
                foreach (var device in _s.Devices.Values.Where(d => d.UserId == r.User.Profile.UserId && d.DeviceId == deviceId))
                {
                    device.Active = false;
                }
                return "ok";
            });
            // Tokens of outside sign-in providers cannot be checked here.
            Map("POST /user/authenticate/{socialAuthType}", r => throw Fail(401, "com.elsaria.auth.failed"), auth: false);
            Map("GET /user", r => new LoginResponseMessageData
            {
                AuthInfo = new AuthInfoData { AuthToken = r.Token, ExpiresOn = _s.Tokens[r.Token].ExpiresOn },
                UserProfile = r.User.Profile,
            });
            Map("POST /consumer/update", r =>
            {
                var d = r.Body<UpdateConsumerProfileRequestData>();
                var p = r.User.Profile;
                CheckPhone("phone", d.Phone);
                _s.ChangeEmail(r.User, d.Email);
                SetNames(r.User, d.FirstName, d.LastName);
                p.Phone = d.Phone ?? p.Phone;
                p.Address = d.Address ?? p.Address;
                p.LocationData = d.LocationData ?? p.LocationData;
                if (d.UpdateAvatarData?.ExternalId != null)
                {
                    p.AvatarMedia = _s.MediaFor(d.UpdateAvatarData.ExternalId).Url;
                }
                return new UpdateConsumerProfileResponseData { Profile = p };
            });
            Map("PUT /user/device/register", r =>
            {
                var d = r.Body<PlatformDeviceInfo>();
                d.UserId = r.User.Profile.UserId;
                d.Id = _s.Devices.Values.FirstOrDefault(x => x.UserId == d.UserId && x.DeviceId == d.DeviceId)?.Id ?? NewId();
                d.Active = true;
                _s.Devices[d.Id] = d;
                return new SavePlatformDeviceInfoRequestData { Device = d };
            });
            Map("POST /consumer/invite/{propertyId}", r => Invite(r, false));
            Map("POST /consumer/invite/resend/{propertyId}", r => Invite(r, true));
            Map("POST /employee/updateEmployee", r =>
            {
                var e = r.Body<EmployeeUpdateRequestData>().Employee ?? throw Fail(400, "com.elsaria.field.required");
                var account = Find(_s.Accounts, Or(e.UserId, r.User.Profile.UserId), "user");
                _s.ChangeEmail(account, e.Email);
                SetNames(account, e.FirstName, e.LastName);
                foreach (var pro in _s.Pros.Values.Where(p => p.TempAdminEmployee.UserId == account.Profile.UserId))
                {
                    pro.TempAdminEmployee.Email = account.Profile.Email;
                }
                return e;
            });
            Map("GET /user/preferences/{userId}", r => new UserPreferencesResponseMessageData { UserPreferences = Find(_s.Accounts, r["userId"], "user").Preferences });
            Map("POST /user/preferences", r =>
            {
                var d = r.Body<UserPreferencesData>();
                var account = Find(_s.Accounts, Or(d.UserId, r.User.Profile.UserId), "user");
                d.UserId = account.Profile.UserId;
                account.Preferences = d;
                return new UserPreferencesResponseData { Status = "ok", Message = new UserPreferencesResponseMessageData { UserPreferences = d } };
            });
            Map("GET /user/getuserid/false/{consumerId}", r => new GetUserIdResponseData
            {
                UserId = (_s.Accounts.Values.FirstOrDefault(a => a.Profile.ConsumerId == r["consumerId"]) ?? throw Fail(404, "com.elsaria.user.not.found")).Profile.UserId,
            });
            Map("GET /user/getuserid/true/{proId}", r => new GetUserIdResponseData { UserId = Find(_s.Pros, r["proId"], "pro").TempAdminEmployee.UserId });

            Map("GET /pro/category/all", r => new CategoryResponseData { Categories = _s.Categories().Cast<Category>().ToList() }, auth: false);
            Map("GET /providertypes/wizard", r => ProviderTypes());
            Map("GET /providertypes/mypros", r => ProviderTypes(), auth: false);
            Map("GET /providertypes/all", r => ProviderTypes(), auth: false);
            Map("GET /providertypes/all/withcategories", r => new ProviderTypeWithCategoriesResponseData { ProviderTypes = _s.Data.ProviderTypes }, auth: false);
            Map("GET /property/propertytypes", r => new GetPropertyTypesResponseData { PropertyTypes = _s.Data.PropertyTypes });
            Map("GET /property/spacetypes", r => new GetSpaceTypesResponseData { SpaceTypes = _s.Data.SpaceTypes });
            Map("GET /property/spacetypes/homewizard", r => new GetSpaceTypesResponseData
            {
                SpaceTypes = _s.Data.SpaceTypes.Where(s => _s.Data.HomeWizardSpaceTypes.Contains(s.SpaceTypeId)).ToList(),
            });
            Map("GET /pro/category/providerType/{providerTypeId}", r => new CategoryResponseData
            {
                Categories = (_s.Data.ProviderTypes.FirstOrDefault(p => p.ProviderTypeId == r["providerTypeId"]) ?? throw Fail(404, "com.elsaria.providertype.not.found")).Categories,
            }, auth: false);

            Map("GET /payment/clientsdktoken", r => new BrainTreeTokenResponseData { Token = "stand-in-" + NewId() });
            Map("POST /pro/updateprofiletype", r =>
            {
                var d = r.Body<PaymentDetailRequestData>();
                var pro = Find(_s.Pros, Or(d.ProId, r.User.Profile.ProId), "pro");
                var plan = _s.Data.PaymentPlans.FirstOrDefault(p => p.Id == d.ProfileType) ?? throw Fail(400, "com.elsaria.plan.not.found");
                if (plan.Price > 0)
                {
                    RequirePaid();
                    SavePaymentMethod(r.User, d.PaymentInfo);
                    var start = DateTime.Now;
                    _s.Transactions.Add(new TransactionHistoryData
                    {
                        Id = NewId(), TransactionType = "sale", CreatedAt = start, Amount = plan.Price, CurrencyIsoCode = "USD",
                        MaskedNumber = _s.PaymentMethods.GetValueOrDefault(r.User.Profile.UserId)?.MaskedNumber, MerchantName = plan.Name,
                        CustomerId = r.User.Profile.UserId, Recurring = true, Status = "SETTLED", ResponseText = "Approved",
                        BillingPeriodStart = start, BillingPeriodEnd = plan.Id.EndsWith("YEARLY") ? start.AddYears(1) : start.AddMonths(1),
                    });
                }
                pro.Pro.ProfileType = plan.Id;
                return new PaymentDetailResponseData { Result = true };
            });
            // The free plan is not listed: the app adds it itself.
            Map("GET /payment/plans", r => new PaymentPlanResponseData { Plans = _s.Data.PaymentPlans.Where(p => p.Price > 0).ToList() });
            Map("POST /payment/transaction/history", r =>
            {
                var d = r.Body<GetTransactionHistoryRequestData>();
                var userId = Or(d.UserId, r.User.Profile.UserId);
                return new GetTransactionHistoryResponseData
                {
                    Transactions = _s.Transactions.Where(t => t.CustomerId == userId && (d.FromDate == default || t.CreatedAt >= d.FromDate) && (d.ToDate == default || t.CreatedAt <= d.ToDate)).ToList(),
                };
            });
            Map("POST /payment/paymentdetails", r => new GetPaymentDetailsResponseData
            {
                PaymentMethod = _s.PaymentMethods.GetValueOrDefault(Or(r.Body<GetPaymentDetailsRequestData>().UserId, r.User.Profile.UserId)),
            });
            Map("POST /payment/paymentdetails/save", r =>
            {
                var d = r.Body<UpdatePaymentDetailsRequestData>();
                RequirePaid();
                return SavePaymentMethod(Find(_s.Accounts, Or(d.UserId, r.User.Profile.UserId), "user"), d.PaymentInfo);
            });
            Map("GET /pro/subscriptioninfo/{proId}", r =>
            {
                var pro = Find(_s.Pros, r["proId"], "pro");
                var last = _s.Transactions.LastOrDefault(t => t.CustomerId == pro.TempAdminEmployee.UserId);
                return new SubscriptionInfoData
                {
                    CurrentPlan = pro.Pro.ProfileType,
                    // A cancelled premium plan: free now, its paid period still running.
                    CurrentPlanBillingEndDate = pro.Pro.ProfileType == "FREEMIUM" && last?.BillingPeriodEnd > DateTime.Now ? last.BillingPeriodEnd : null,
                };
            });
            Map("POST /payment/create", r =>
            {
                var invoice = Find(_s.Invoices, r.Body<CreatePaymentRequestData>().InvoiceId, "invoice");
                RequirePaid();
                invoice.PaymentType = "CREDIT CARD";
                invoice.PaidDate = DateTime.Now;
                invoice.SendDate ??= invoice.PaidDate;
                return "ok";
            });
            Map("GET /receipt/pdf/{transactionId}", r =>
            {
                var t = _s.Transactions.FirstOrDefault(x => x.Id == r["transactionId"] && x.CustomerId == r.User.Profile.UserId) ?? throw Fail(404, "com.elsaria.transaction.not.found");
                return Pdf(new[]
                {
                    "Receipt " + t.Id, "Plan: " + t.MerchantName, $"Date: {t.CreatedAt:yyyy-MM-dd}", $"Amount: {t.Amount:0.00} {t.CurrencyIsoCode}",
                    $"Billing period: {t.BillingPeriodStart:yyyy-MM-dd} to {t.BillingPeriodEnd:yyyy-MM-dd}", "Card: " + t.MaskedNumber,
                });
            });

            Map("POST /payout/bankaccount/save", r =>
            {
                var d = JObject.Parse(r.Text);
                var account = d["payoutAccount"] as JObject ?? throw Fail(400, new Dictionary<string, string[]> { ["payoutAccount"] = new[] { "com.elsaria.field.required" } });
                account["profileType"] = account.ContainsKey("businessName") ? "BUSINESS" : "INDIVIDUAL";
                _s.PayoutAccounts[Or((string)d["proId"], r.User.Profile.ProId)] = account;
                return new { payoutAccount = account };
            });
            Map("GET /payout/bankaccount/get/{proId}", r => new
            {
                payoutAccount = _s.PayoutAccounts.GetValueOrDefault(r["proId"]) ?? throw Fail(404, "com.elsaria.payout.bankaccount.not.found"),
            });

            Map("POST /user/profile/avatar", r => NewUpload(r));
            Map("POST /user/home/image", r => NewUpload(r));
            Map("POST /user/home/video", r => NewUpload(r));
            Map("POST /chat/image/upload", r => NewUpload(r));
            Map("POST /chat/video/upload", r => NewUpload(r));
            _app.MapPut("/api/v1/media/{id}", async (HttpContext ctx, string id) =>
            {
                if (!_s.Uploads.TryGetValue(id, out var upload) || !Signed(ctx, upload))
                {
                    return Results.StatusCode(403);
                }
                var bytes = new MemoryStream();
                await ctx.Request.Body.CopyToAsync(bytes);
                upload.Bytes = bytes.ToArray();
                upload.ContentType = ctx.Request.ContentType ?? upload.ContentType;
                return Results.Ok();
            });
            _app.MapGet("/api/v1/media/{id}", (HttpContext ctx, string id) =>
                _s.Uploads.TryGetValue(id, out var upload) && upload.Bytes != null && Signed(ctx, upload) ? Results.Bytes(upload.Bytes, upload.ContentType) : Results.NotFound());

            Map("POST /chat/conversation/get", r =>
            {
                var d = r.Body<ChatRequestData>();
                var key = ChatKey(Find(_s.Accounts, d.FromUserId, "user"), Find(_s.Accounts, d.ToUserId, "user"));
                if (!_s.Conversations.ContainsKey(key) && d.CreateIfNotExist)
                {
                    var id = NewId();
                    _s.Conversations[key] = new ChatResponse { Id = id, SenderId = d.FromUserId, ChatChannel = "channel-" + id };
                }
                return new ChatResponseData { Message = _s.Conversations.GetValueOrDefault(key) };
            });
            Map("POST /chat/conversation/remove", r =>
            {
                var d = r.Body<ChatDeleteRequestData>();
                _s.Conversations.Remove(ChatKey(Find(_s.Accounts, d.FromUserId, "user"), Find(_s.Accounts, d.ToUserId, "user")), out var conversation);
                return new ChatResponseData { Message = conversation };
            });
            Map("POST /chat/message/sendoffline", r =>
            {
                var d = r.Body<ChatOfflineMessageRequestData>();
                var conversation = _s.Conversations.Values.FirstOrDefault(c => c.Id == d.ChatConversationId) ?? throw Fail(404, "com.elsaria.conversation.not.found");
                _s.OfflineMessages.Add(d);
                return new ChatResponseData { Message = conversation };
            });
        }

        private object ProviderTypes() => new ProviderTypeResponseData
        {
            ProviderTypes = _s.Data.ProviderTypes.Select(p => new ProviderType { ProviderTypeId = p.ProviderTypeId, Code = p.Code, Description = p.Description }).ToList(),
        };

        /// <summary>
        /// A family member (new or already known) invited to a property, or invited again.
        /// </summary>
        private object Invite(Req r, bool again)
        {
            var family = _s.Family[Find(_s.Properties, r["propertyId"], "property").PropertyId];
            var d = r.Body<InviteUserData>();
            Require(("email", d.Email));
            var account = _s.ByEmail(d.Email);
            if (again && (account == null || !family.Contains(account.Profile.UserId)))
            {
                throw Fail(404, "com.elsaria.user.not.found");
            }
            var isNew = account == null ? "NEW" : "EXISTING";
            account ??= _s.NewAccount(d.Email, null, d.FirstName, d.LastName, d.Phone, "CONSUMER");
            account.Profile.ConsumerId ??= NewId();
            if (!family.Contains(account.Profile.UserId))
            {
                family.Add(account.Profile.UserId);
            }
            d.UserId = account.Profile.UserId;
            d.InvitedBy = r.User.Profile.UserId;
            d.UserType = account.Profile.UserType;
            d.Status = account.Profile.Status;
            d.FullName = account.Profile.FullName;
            return new InviteUserResponseData { Invite = d, IsNewUser = isNew };
        }

        private PaymentMethodData SavePaymentMethod(Account account, PaymentInfoData info)
        {
            if (info?.PaymentMethodNonce == null)
            {
                return null;
            }
            var last4 = info.PaymentMethodNonce.Length >= 4 ? info.PaymentMethodNonce[^4..] : info.PaymentMethodNonce;
            return _s.PaymentMethods[account.Profile.UserId] = new PaymentMethodData { Token = NewId(), MaskedNumber = "************" + last4, ExpiryDate = "12/30", PaymentInfo = info };
        }

        private object NewUpload(Req r) => new SignedUrlResponseData { Media = _s.NewUpload(r.Base, r.Body<UploadUrlRequestData>().ContentType) };

        /// <summary>
        /// The upload's cookie, sent as a Cookie header (SignedCookieHttpImageClientHandler) or
        /// still in the HkCookie query parameter.
        /// </summary>
        private static bool Signed(HttpContext ctx, Upload upload) =>
            (ctx.Request.Headers.Cookie + ";" + ctx.Request.Query["HkCookie"]).Contains("HkSig=" + upload.Secret);

        private static string ChatKey(Account a, Account b) => string.Join("|", new[] { a.Profile.UserId, b.Profile.UserId }.OrderBy(id => id));
    }
}
