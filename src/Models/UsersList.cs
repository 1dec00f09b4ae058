/*
 * The view model for the users list. SetParameters copies URL filter values into the filter
 * properties, checks the sort, and builds one query that filters, orders and pages the users.
 * GetFilters finds the filter properties by their ListViewFilter attributes, so a new filter needs
 * both an attributed property and its own Where clause.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using HelloWorld.Code.DataAccess;
using HelloWorld.Code.DataAccess.Paging;
using HelloWorld.Models.BaseListViewModel;

namespace HelloWorld.Models
{
    public class UsersList : IListViewModel
    {
        private const int PageSize = 10;

        /// <summary>
        /// This is the whitelist of sortable columns; a sort name missing from it falls back to
        /// LastName instead of reaching the query.
        /// </summary>
        private static readonly Dictionary<string, Expression<Func<User, string>>> SortColumns = new Dictionary<string, Expression<Func<User, string>>>
            {
                {"FirstName", u => u.FirstName},
                {"LastName", u => u.LastName},
                {"Email", u => u.Email},
                {"Username", u => u.Username},
                {"UserRole", u => u.UserRole.UserRoleName}
            };

        #region Filters
        [ListViewFilter("name")]
        public string Name { get; set; }

        [ListViewFilter("email")]
        public string Email { get; set; }

        [ListViewFilter("username")]
        public string Username { get; set; }
        #endregion Filters

        public int CurrentPageNumber { get; private set; }
        public string SortColumn { get; private set; }
        public SortDirection SortDirection { get; private set; }
        public PagedList<User> Users { get; private set; }

        public IEnumerable<ListViewFilter> GetFilters()
        {
            // Yields one entry per attributed public property, pairing its name, its URL parameter
            // name and its current value.
            return from property in GetType().GetProperties()
                   from ListViewFilterAttribute attribute in property.GetCustomAttributes(typeof(ListViewFilterAttribute), true)
                   select new ListViewFilter { PropertyName = property.Name, UrlFilterName = attribute.UlrParameterName, Value = property.GetValue(this, null) };
        }

        public void SetParameters(int page, string sort, string direction, NameValueCollection parameters)
        {
            // A missing URL parameter sets its property to null, so each call replaces every
            // filter rather than keeping earlier values.
            foreach (ListViewFilter filter in GetFilters())
                GetType().GetProperty(filter.PropertyName).SetValue(this, parameters[filter.UrlFilterName], null);

            SortColumn = SortColumns.ContainsKey(sort ?? string.Empty) ? sort : "LastName";
            SortDirection = (direction == "desc") ? SortDirection.Desc : SortDirection.Asc;

            IQueryable<User> users = new MvcDemoEntities().Users;
            // The name filter matches a substring of either the first or the last name.
            if (!string.IsNullOrEmpty(Name))
                users = users.Where(u => u.FirstName.Contains(Name) || u.LastName.Contains(Name));
            if (!string.IsNullOrEmpty(Email))
                users = users.Where(u => u.Email.Contains(Email));
            if (!string.IsNullOrEmpty(Username))
                users = users.Where(u => u.Username.Contains(Username));

            IOrderedQueryable<User> sorted = (SortDirection == SortDirection.Asc) ? users.OrderBy(SortColumns[SortColumn]) : users.OrderByDescending(SortColumns[SortColumn]);
            // ThenBy UserId breaks ties between equal sort values so rows keep one order across
            // pages. With PageSize 10 and 11 matches, page 2 holds one user.
            Users = sorted.ThenBy(u => u.UserId).ToPagedList(page, PageSize);
            CurrentPageNumber = Users.CurrentPageNumber;
        }
    }
}
