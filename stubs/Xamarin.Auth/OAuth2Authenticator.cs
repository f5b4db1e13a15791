// Stand-in for Xamarin.Auth (not served here): plain; an authenticator that keeps its settings and raises Completed
// only when told to, and an account store kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Auth
{
    public class OAuth2Authenticator
    {
        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl)
        {
            ClientId = clientId;
            Scope = scope;
            AuthorizeUrl = authorizeUrl;
            RedirectUrl = redirectUrl;
        }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        public string ClientId { get; }

        public string Scope { get; }

        public Uri AuthorizeUrl { get; }

        public Uri RedirectUrl { get; }

        /// <summary>Ends the sign-in: with an account it succeeded, with null it was cancelled.</summary>
        public void OnSucceeded(Account account)
        {
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
        }
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account)
        {
            Account = account;
        }

        public bool IsAuthenticated => Account != null;

        public Account Account { get; }
    }

    public class Account
    {
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public class AccountStore
    {
        private static readonly List<KeyValuePair<string, Account>> _accounts = new List<KeyValuePair<string, Account>>();

        public static AccountStore Create()
        {
            return new AccountStore();
        }

        public IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (_accounts)
            {
                return _accounts.Where(a => a.Key == serviceId).Select(a => a.Value).ToList();
            }
        }

        public void Save(Account account, string serviceId)
        {
            lock (_accounts)
            {
                _accounts.Add(new KeyValuePair<string, Account>(serviceId, account));
            }
        }
    }
}
