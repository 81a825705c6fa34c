/*
 * Searches the current Windows domain's directory for groups whose names start with a given text,
 * and returns their names in ascending order.
 */
using System.Collections.Generic;
using System.DirectoryServices;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public static class WindowsAdHelper
    {
        private static string GetCurrentDomainPath()
        {
            using (DirectoryEntry de = new DirectoryEntry("LDAP://RootDSE"))
            {
                // RootDSE's defaultNamingContext gives the domain's distinguished name. It is
                // turned here into an LDAP path so searches start at the domain root.
                return "LDAP://" + de.Properties["defaultNamingContext"][0];
            }
        }

        public static IList<string> GetAllGroups(string nameFilter)
        {
            var groups = new List<string>();
            // Blank input, or input containing a backslash or an asterisk, yields an empty list
            // without any directory query.
            if (string.IsNullOrWhiteSpace(nameFilter) || nameFilter.Contains("\\") || nameFilter.Contains("*"))
            {
                return groups;
            }

            // Parentheses become LDAP filter hex escapes, so they cannot close the filter early.
            // For example, "A(B" becomes "A\28B".
            nameFilter = nameFilter.Replace("(", "\\28");
            nameFilter = nameFilter.Replace(")", "\\29");
            using (var entry = new DirectoryEntry(GetCurrentDomainPath()))
            {
                using (var searcher = new DirectorySearcher(entry))
                {
                    searcher.Sort = new SortOption("name", SortDirection.Ascending);
                    searcher.PropertiesToLoad.Add("name");
                    // Prefix match: the filter "Ops" becomes (&(objectCategory=group)(name=Ops*)).
                    searcher.Filter = "(&(objectCategory=group)(name=" + nameFilter + "*))";
                    using (var results = searcher.FindAll())
                    foreach (SearchResult sr in results)
                    {
                        // Skips any result that came back without a name value.
                        if (sr.Properties["name"].Count > 0)
                        {
                            groups.Add(sr.Properties["name"][0].ToString());
                        }
                    }
                    return groups;
                }
            }
        }
    }
}
