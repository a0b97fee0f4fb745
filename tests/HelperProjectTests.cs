/*
 * Checks the HelperProject copy methods and date-range queries. Each test adds a few rows through
 * the base-class helpers, with day offsets counted from Day. It then compares what a method
 * returns with the set the data implies. Sequences are compared in order, so the tests also fix
 * the order of the results.
 */
using System.Linq;
using System.Threading.Tasks;
using Data;
using Xunit;

namespace Data.Tests
{
    public class HelperProjectTests : DatabaseTest
    {
        [DatabaseFact]
        public async Task DuplicateWorkflowCopiesTheWorkflowWithItsStages()
        {
            var workflow = new Workflow { Name = "Atlas", Series = "A", Active = true };
            using (var repository = new WorkflowRepository())
            {
                repository.InsertOrUpdate(workflow);
                repository.Save();
            }
            AddWorkflowStage(workflow.WorkflowId, 3, 5, 2, "MAP");
            AddWorkflowStage(workflow.WorkflowId, 2, 4, 1, "LAY");

            int copyId = await HelperProject.DuplicateWorkflow(workflow.WorkflowId);

            Assert.NotEqual(workflow.WorkflowId, copyId);
            using (var repository = new WorkflowRepository())
                Assert.StartsWith("Atlas - copy - ", repository.Find(copyId).Name);
            using (var repository = new WorkflowStageRepository())
            {
                var copied = repository.All.Where(x => x.WorkflowId == copyId).OrderBy(x => x.OrderNum).ToList();
                // The copied stages keep their OrderNum, short name, department, user and working
                // days.
                Assert.Equal(new[] { ("LAY", 2, 4, 0.5m), ("MAP", 3, 5, 0.5m) }, copied.Select(x => (x.ShortName, x.DepartmentId, x.UserId, x.WorkingDays)));
            }
        }

        [DatabaseFact]
        public async Task CopyWorkflowToProjectGivesDepartmentTwoStagesTheProjectsUser()
        {
            AddWorkflowStage(1, 3, 5, 2, "MAP");
            AddWorkflowStage(1, 2, 4, 1, "LAY");
            // A stage of workflow 2, which must not reach the project.
            AddWorkflowStage(2, 3, 5, 1, "OTHER");
            var project = AddProject(7);

            Assert.True(await HelperProject.CopyWorkflowToProject(project.ProjectId, 1));

            using (var repository = new ProjectStageRepository())
            {
                var stages = repository.All.Where(x => x.ProjectId == project.ProjectId).OrderBy(x => x.OrderNum).ToList();
                // The department-2 stage takes the project's user 7 in place of user 4, the
                // department-3 stage keeps user 5, and every copied stage starts at status 1.
                Assert.Equal(new[] { ("LAY", 2, 7, 1), ("MAP", 3, 5, 1) }, stages.Select(x => (x.ShortName, x.DepartmentId.Value, x.UserId, x.StageStatusId)));
            }
        }

        [DatabaseFact]
        public void OnlyActiveUsersOtherThanUserOneWithNoOpenStageInTheRangeAreFree()
        {
            var one = AddUser("admin", 4);
            var busy = AddUser("busy", 4);
            var free = AddUser("free", 4);
            var done = AddUser("done", 4);
            AddUser("inactive", 4, isActive: false);
            AddUser("elsewhere", 5);
            var project = AddProject(one.UserId);
            var busyStage = AddStage(project.ProjectId, busy.UserId, -3, 0);
            AddStage(project.ProjectId, one.UserId, 0, 2);
            AddStage(project.ProjectId, done.UserId, 0, 2, statusId: 3);
            AddStage(project.ProjectId, free.UserId, 3, 5);

            // The first user added is user 1. The availability queries leave that user out, as
            // they do the inactive user and the department-5 user.
            Assert.Equal(1, one.UserId);
            // busy's stage ends on Day, the range's first day, and still counts. User 1 is left
            // out, done's only stage has status 3, and free's stage starts after the range, so
            // only free and done remain.
            Assert.Equal(new[] { free.UserId, done.UserId }, HelperProject.GetUsersAvailable(4, Day, Day.AddDays(2)));
            Assert.Equal(free.UserId, HelperProject.GetUserAvailable(4, Day, Day.AddDays(2), 0));
            // Only busy's stage is returned; the stages of user 1, of status 3 and outside the
            // range are not.
            Assert.Equal(new[] { busyStage.ProjectStageId }, HelperProject.GetBusyUsers(4, Day, Day.AddDays(2)).Select(x => x.ProjectStageId));
            // Passing a stage id leaves that stage out, so its own user counts as free.
            Assert.Contains(busy.UserId, HelperProject.GetUsersAvailable(4, Day, Day.AddDays(2), busyStage.ProjectStageId));
            // A department with no users gives 0.
            Assert.Equal(0, HelperProject.GetUserAvailable(9, Day, Day, 0));
            // Every active department-4 user other than user 1, whatever their stages.
            Assert.Equal(new[] { busy.UserId, free.UserId, done.UserId }, HelperProject.GetAllUsersForStage(4, Day, Day, 0));
        }

        [DatabaseFact]
        public void CollisionQueriesLeaveOutTheStagesProjectAndAreStrictAtTheEnd()
        {
            var first = AddProject(2);
            var second = AddProject(2);
            var a = AddStage(first.ProjectId, 2, 0, 4);
            var b = AddStage(second.ProjectId, 3, 2, 7);
            var sameProject = AddStage(second.ProjectId, 2, 3, 8);
            AddStage(first.ProjectId, 3, 0, 2);
            AddStage(first.ProjectId, 2, 0, 9, statusId: 3);
            AddStage(first.ProjectId, 2, 0, 9, impactCapacity: false);
            AddStage(first.ProjectId, 1, 0, 9);

            // a (days 0..4), b (2..7) and sameProject (3..8) overlap days 2..5. The user-3 stage
            // on days 0..2 ends on the range's start and is left out, as are the status-3 stage,
            // the stage with ImpactCapacity false and user 1's stage.
            Assert.Equal(new[] { a.ProjectStageId, b.ProjectStageId, sameProject.ProjectStageId }, HelperProject.GetStagesCollide(Day.AddDays(2), Day.AddDays(5)).Select(x => x.ProjectStageId));
            // Given b, both b and sameProject, the other stage of b's project, drop out.
            Assert.Equal(new[] { a.ProjectStageId }, HelperProject.GetStagesCollide(Day.AddDays(2), Day.AddDays(5), b.ProjectStageId).Select(x => x.ProjectStageId));
            // With 3 as the fourth argument only b remains, the one overlapping stage whose user
            // is 3.
            Assert.Equal(new[] { b.ProjectStageId }, HelperProject.GetStagesCollide(Day.AddDays(2), Day.AddDays(5), 0, 3).Select(x => x.ProjectStageId));

            var aLate = AddPeriod(a.ProjectStageId, 2, 4);
            AddPeriod(a.ProjectStageId, 0, 2);
            var bEarly = AddPeriod(b.ProjectStageId, 1, 3);
            var sameProjectPeriod = AddPeriod(sameProject.ProjectStageId, 3, 4);
            // a's period on days 0..2 ends on the range's start and is left out; the other three
            // are expected in PeriodStart order 1, 2, 3.
            Assert.Equal(new[] { bEarly.StageBusyPeriodId, aLate.StageBusyPeriodId, sameProjectPeriod.StageBusyPeriodId }, HelperProject.GetStagesCollideWorkingPeriods(0, Day.AddDays(2), Day.AddDays(3)).Select(x => x.StageBusyPeriodId));
            // With 2 first and b given, b's period (user 3) and sameProject's period (in b's
            // project) drop out.
            Assert.Equal(new[] { aLate.StageBusyPeriodId }, HelperProject.GetStagesCollideWorkingPeriods(2, Day.AddDays(2), Day.AddDays(3), b.ProjectStageId).Select(x => x.StageBusyPeriodId));
            Assert.Equal(new[] { a.ProjectStageId }, HelperProject.GetStagesCollideUser(0, Day.AddDays(3), b.ProjectStageId).Select(x => x.ProjectStageId));
            // On day 2, a and b (which starts that day) collide, but the stage that ends that day
            // does not.
            Assert.Equal(new[] { a.ProjectStageId, b.ProjectStageId }, HelperProject.GetStagesCollideUser(0, Day.AddDays(2)).Select(x => x.ProjectStageId));
        }

        [DatabaseFact]
        public void HolidaysCollideInAHalfOpenRangeWhenActive()
        {
            using (var repository = new HolidayRepository())
            {
                foreach (var (day, active) in new[] { (0, true), (2, true), (2, false), (4, true) })
                    repository.InsertOrUpdate(new Holiday { HolidayDate = Day.AddDays(day), Active = active });
                repository.Save();
            }

            // Day 0 and the active day-2 holiday are found. The inactive duplicate is not, and
            // neither is day 4, the range's end.
            Assert.Equal(new[] { Day, Day.AddDays(2) }, HelperProject.GetHolidaysCollide(Day, Day.AddDays(4)).Select(x => x.HolidayDate));
            // The range from day 1 to day 2 holds no holiday before its end day; widening it to
            // day 3 takes in the day-2 holiday.
            Assert.False(HelperProject.HolidaysCollide(Day.AddDays(1), Day.AddDays(2)));
            Assert.True(HelperProject.HolidaysCollide(Day.AddDays(1), Day.AddDays(3)));
        }
    }
}
