/*
 * Checks the home page feeds of the signed-in employee: planner items, dashboard events and blogs.
 * Every row's title ends with the value of U(), and Titles keeps only those titles, in the order
 * the query returns them. So each expected array also fixes the sort order.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>The home page's planner, events and blogs of the signed-in employee.</summary>
    public class HomeTests : CoreRowsPage
    {
        /// <summary>
        /// Reads column from the first table as text and keeps the values ending with u, without
        /// changing the row order.
        /// </summary>
        private static string[] Titles(DataSet ds, string column, string u)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).Where(t => t.EndsWith(u)).ToArray();
        }

        [Fact]
        public void HomePageShowsTheEmployeesPlannerEventsAndBlogs()
        {
            string u = U();
            Guid other = Office("H" + u), colleague = Emp("H" + u, "Colleague", other);
            DateTime now = DateTime.Now;
            Insert("Planner", "PlannerID", Guid.NewGuid(), "EmployeeID", EmployeeID, "PlanDate", now.AddDays(2), "Title", "Later " + u);
            Insert("Planner", "PlannerID", Guid.NewGuid(), "EmployeeID", EmployeeID, "PlanDate", now.AddDays(-1), "Title", "Earlier " + u);
            Insert("Planner", "PlannerID", Guid.NewGuid(), "EmployeeID", colleague, "PlanDate", now, "Title", "Theirs " + u);
            // Only the employee's own plans come back, past or future, with the earlier date
            // first. The colleague's plan is left out.
            Assert.Equal(new[] { "Earlier " + u, "Later " + u }, Titles(InformationManager.GetPlanner(SessionManager.EmployeeID), "Title", u));

            // Each tuple gives the title, days from today, the office (null for none) and
            // IsActive. The dashboard shows future active events with no office or the signed-in
            // office. So the past, other-office and inactive events drop out, and All comes before
            // Ours by date.
            foreach (var ev in new[] { Tuple.Create("All " + u, 1, (Guid?)null, true), Tuple.Create("Ours " + u, 3, (Guid?)OfficeID, true),
                Tuple.Create("Past " + u, -2, (Guid?)null, true), Tuple.Create("Theirs " + u, 1, (Guid?)other, true), Tuple.Create("Off " + u, 1, (Guid?)null, false) })
                Insert("EventMaster", "EventID", Guid.NewGuid(), "EventDate", now.Date.AddDays(ev.Item2), "EventTitle", ev.Item1, "OfficeID", ev.Item3, "IsActive", ev.Item4);
            Assert.Equal(new[] { "All " + u, "Ours " + u }, Titles(InformationManager.GetDashboardEvent(SessionManager.EmployeeID), "EventTitle", u));

            // Each tuple gives the title, day offset, office and IsActive, and the colleague
            // writes every blog. Today's feed keeps only the active blog of today with no office.
            // The dashboard adds yesterday's blog in the signed-in office and lists the newest
            // first.
            foreach (var b in new[] { Tuple.Create("Today " + u, 0, (Guid?)null, true), Tuple.Create("Yesterday " + u, -1, (Guid?)OfficeID, true),
                Tuple.Create("Theirs " + u, 0, (Guid?)other, true), Tuple.Create("Off " + u, 0, (Guid?)null, false) })
                Insert("BlogMaster", "BlogID", Guid.NewGuid(), "BlogDate", now.AddDays(b.Item2), "BlogTitle", b.Item1, "EmployeeID", colleague, "OfficeID", b.Item3, "IsActive", b.Item4);
            Assert.Equal(new[] { "Today " + u }, Titles(InformationManager.GetBlogsCurrentDateOnly(SessionManager.EmployeeID), "BlogTitle", u));
            Assert.Equal(new[] { "Today " + u, "Yesterday " + u }, Titles(InformationManager.GetBlogsForDashboard(SessionManager.EmployeeID), "BlogTitle", u));

            // An unknown employee id yields an empty table rather than an error.
            Assert.Equal(0, InformationManager.GetPlanner(Guid.NewGuid()).Tables[0].Rows.Count);
        }
    }
}
