/*
 * End-to-end tests that send real HTTP requests and assert on the returned HTML, JSON or redirect.
 * They check stored rows by running the sqlite3 command-line tool against the site's database
 * file. Each test instance gets a random tag for its names, emails and usernames, which keeps rows
 * from other tests or runs out of its filters and counts. The helpers block on the async calls
 * through Result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace HelloWorld.Tests
{
    // Drives the site started by ./site.sh test (nginx on 127.0.0.1:8080) and reads its SQLite database back
    public class SiteTests
    {
        /// <summary>
        /// Redirects are not followed, so a test can assert a 302 and its Location header.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        /// <summary>
        /// The path is resolved from the test binaries' folder, two levels up into src/App_Data.
        /// </summary>
        private static readonly string Database = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../src/App_Data/MvcDemo.db");
        /// <summary>
        /// A letter plus eight hex digits of a new GUID, fresh for every test because xUnit creates
        /// one class instance per test.
        /// </summary>
        private readonly string _tag = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);

        private static string Get(string url)
        {
            return Client.GetAsync(url).Result.Content.ReadAsStringAsync().Result;
        }

        private static HttpResponseMessage Post(string url, string form)
        {
            // Splits a raw form string on & and =, so "Name=&Email=x" gives an empty Name and an
            // Email of x. Each field needs an =, and values must not contain & or =, because
            // FormUrlEncodedContent does the encoding.
            var fields = form.Split('&').Select(f => f.Split('=')).Select(f => new KeyValuePair<string, string>(f[0], f[1]));
            return Client.PostAsync(url, new FormUrlEncodedContent(fields)).Result;
        }

        private static string PostText(string url, string form)
        {
            return Post(url, form).Content.ReadAsStringAsync().Result;
        }

        private static int Count(string table, string column, string value)
        {
            // The value is bound as @v through .param set, while table and column go into the SQL
            // text, so the column may be an expression such as FirstName || Username.
            var info = new ProcessStartInfo("sqlite3", string.Format("\"{0}\" \".param set @v '{1}'\" \"SELECT count(*) FROM {2} WHERE {3} = @v\"", Database, value, table, column)) { RedirectStandardOutput = true, UseShellExecute = false };
            using (var process = Process.Start(info))
                return int.Parse(process.StandardOutput.ReadToEnd().Trim());
        }

        private string AddUser(string username, string role = "2")
        {
            // The tag becomes the first name, which the list's name filter matches. The role
            // defaults to 2, and an empty role leaves UserRoleId blank.
            return PostText("Users/Add", "UserId=0&FirstName=" + _tag + "&LastName=Tester&Email=" + username + "@example.com&Username=" + username + "&Password=secret&UserRoleId=" + role);
        }

        private string UserId(string username)
        {
            // Takes the id from the first edit link on the list filtered by username, or an empty
            // string when no row matches.
            return Regex.Match(Get("Users?username=" + username), @"/Users/Edit/(\d+)").Groups[1].Value;
        }

        [Fact]
        public void Home_ShowsTheMessageAndTheId()
        {
            string page = Get("Home/Index/abc");
            Assert.Contains("This is a string created in the controller", page);
            Assert.Contains("abc", page);
        }

        [Fact]
        public async Task Api_IsRoutedByWebApi()
        {
            HttpResponseMessage response = await Client.GetAsync("api/anything");
            // An unmatched api route still answers with a JSON 404, which shows Web API handled
            // the request.
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Equal("application/json", response.Content.Headers.ContentType.MediaType);
        }

        [Fact]
        public void ContactUs_SavesAValidMessage()
        {
            Assert.Contains(">Suggestion</option>", Get("Home/ContactUs"));
            string page = PostText("Home/ContactUs", "Name=Alice&Email=" + _tag + "@example.com&ContactReasonId=2&Subject=Hi&Message1=Hello");
            Assert.Contains("Thank you, your message was sent", page);
            Assert.Equal(1, Count("Messages", "Email", _tag + "@example.com"));
        }

        [Fact]
        public void ContactUs_RejectsAnEmptyName()
        {
            string page = PostText("Home/ContactUs", "Name=&Email=" + _tag + "@example.com&ContactReasonId=2&Subject=Hi&Message1=Hello");
            Assert.Matches("data-valmsg-for=\"Name\"[^>]*>Required<", page);
            Assert.Equal(0, Count("Messages", "Email", _tag + "@example.com"));
        }

        [Fact]
        public void ValidateEmail_AnswersTrueOrTheInUseText()
        {
            // Before any message is stored the endpoint answers true; afterwards it answers the
            // in-use text as a JSON string.
            Assert.Equal("true", Get("Home/ValidateEmail?email=" + _tag + "@example.com"));
            PostText("Home/ContactUs", "Name=Alice&Email=" + _tag + "@example.com&ContactReasonId=1&Subject=Hi&Message1=Hello");
            Assert.Equal("\"A message was already sent from this e-mail\"", Get("Home/ValidateEmail?email=" + _tag + "@example.com"));
        }

        [Fact]
        public void UsersList_FiltersPagesAndSorts()
        {
            // Eleven users, the tag plus a through k, so a page size of 10 leaves exactly one user
            // on page 2 when sorted by username.
            for (char c = 'a'; c <= 'k'; c++)
                AddUser(_tag + c);

            string page2 = Get("Users?name=" + _tag + "&sort=Username&page=2");
            Assert.Single(Regex.Matches(page2, "/Users/Edit/").Cast<Match>());
            Assert.Contains(">" + _tag + "k<", page2);
            Assert.Contains(">User<", page2);

            string descending = Get("Users?name=" + _tag + "&sort=Username&direction=desc");
            Assert.True(descending.IndexOf(">" + _tag + "k<") < descending.IndexOf(">" + _tag + "b<"));
            // In descending order k comes first and, at ten per page, a falls to page 2.
            Assert.DoesNotContain(">" + _tag + "a<", descending);
        }

        [Fact]
        public void UsersList_FilterPostRedirectsToTheList()
        {
            HttpResponseMessage response = Post("Users?sort=Email", "name=" + _tag);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // The filter POST becomes a GET redirect that carries page 1, the kept sort, the
            // default direction and the filter.
            Assert.Equal("/Users?page=1&sort=Email&direction=asc&name=" + _tag, response.Headers.Location.OriginalString);
        }

        [Fact]
        public void UsersList_DeletesAUser()
        {
            AddUser(_tag);
            Assert.Contains("The user was deleted", PostText("Users", "hfDeleteId=" + UserId(_tag)));
            Assert.Equal(0, Count("Users", "Username", _tag));
            // The apostrophe arrives HTML-encoded.
            Assert.Contains("The user to delete wasn&#39;t found", PostText("Users", "hfDeleteId=99999999"));
        }

        [Fact]
        public void Users_AddsAndEditsAUser()
        {
            Assert.Contains("The user was saved successfully", AddUser(_tag));
            string id = UserId(_tag);
            Assert.Contains("value=\"" + _tag + "@example.com\"", Get("Users/Edit/" + id));

            string page = PostText("Users/Edit/" + id, "UserId=" + id + "&FirstName=Changed&LastName=Tester&Email=" + _tag + "@example.com&Username=" + _tag + "&Password=secret&UserRoleId=1");
            Assert.Contains("The user was saved successfully", page);
            // Concatenating the two columns checks that the changed first name and the username
            // sit on the same row.
            Assert.Equal(1, Count("Users", "FirstName || Username", "Changed" + _tag));
        }

        [Fact]
        public void Users_RejectsATakenUsernameAndAMissingRole()
        {
            AddUser(_tag);
            // The uppercase variant is rejected too, so the taken-username check ignores case.
            Assert.Contains("Username already taken. Please choose another username.", AddUser(_tag.ToUpper()));
            Assert.Matches("data-valmsg-for=\"UserRoleId\"[^>]*>Required<", AddUser(_tag + "x", ""));
            Assert.Equal(1, Count("Users", "Username", _tag));
            Assert.Equal(0, Count("Users", "Username", _tag + "x"));
        }

        [Fact]
        public void Users_EditOfAnUnknownIdSaysUserNotFound()
        {
            Assert.Contains("User not found", Get("Users/Edit/999999"));
        }
    }
}
