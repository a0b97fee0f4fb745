/*
 * Runs each repository through one cycle of adding, changing, listing, finding and deleting a row.
 * It then checks what some of them do beyond that: values reset when rows are stored, eager
 * loading, deletes that take dependent rows along, the next-stage status change and UserStore's
 * identity fields. RoundTrip takes the repository from a factory typed dynamic, so one helper
 * serves every repository class whose methods share names, with the calls bound at run time.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Data;
using Xunit;

namespace Data.Tests
{
    public class RepositoryTests : DatabaseTest
    {
        /// <summary>
        /// Adds, lists, finds, changes and deletes one entity, each step through a new repository as
        /// a caller does, checking that nothing is written before Save and that deleting it again
        /// does nothing; gives back the entity as found after the change.
        /// </summary>
        static T RoundTrip<T>(Func<dynamic> open, T entity, Func<T, int> key, Action<T> change, Func<T, object> value) where T : class
        {
            // A new repository for each step means each check reads only what an earlier Save
            // wrote.
            using (var repository = open())
            {
                repository.InsertOrUpdate(entity);
                // The key is still 0 after InsertOrUpdate; Save fills it in, and the steps below
                // depend on it.
                Assert.Equal(0, key(entity));
                repository.Save();
            }
            change(entity);
            // With the key now set, InsertOrUpdate is expected to change the existing row; Find
            // below shows this by returning the changed value under the same key.
            using (var repository = open())
            {
                repository.InsertOrUpdate(entity);
                repository.Save();
            }
            T found;
            using (var repository = open())
            {
                // All is dynamic here, so it is cast to IQueryable<T>: extension methods such as
                // AsEnumerable and Select do not bind on dynamic values, and key is a delegate
                // that runs in memory after AsEnumerable.
                Assert.Contains(key(entity), ((IQueryable<T>)repository.All).AsEnumerable().Select(key));
                found = repository.Find(key(entity));
                Assert.Equal(value(entity), value(found));
                repository.Delete(key(entity));
                // Another repository still finds the row after Delete, so the removal takes effect
                // only at Save.
                using (var other = open())
                    Assert.NotNull(other.Find(key(entity)));
                repository.Save();
            }
            using (var repository = open())
            {
                Assert.Null(repository.Find(key(entity)));
                // Deleting a key that no longer exists, and saving, must not throw.
                repository.Delete(key(entity));
                repository.Save();
            }
            return found;
        }

        [DatabaseFact]
        public async Task Departments()
        {
            RoundTrip(() => new DepartmentRepository(), new Department { DepartmentName = "Editorial" }, x => x.DepartmentId, x => x.DepartmentName = "Maps", x => x.DepartmentName);

            var department = new Department { DepartmentName = "Layout" };
            using (var repository = new DepartmentRepository())
            {
                repository.InsertOrUpdate(department);
                // SaveAsync fills DepartmentId just as Save does, which AddUser needs next.
                await repository.SaveAsync();
            }
            AddUser("anna", department.DepartmentId);
            Department loaded;
            using (var repository = new DepartmentRepository())
            {
                Assert.Equal("Layout", (await repository.FindAsync(department.DepartmentId)).DepartmentName);
                // Single works because RoundTrip above deleted its own department. User is read
                // after this repository is disposed, so it must be loaded here by AllIncluding.
                loaded = repository.AllIncluding(x => x.User).Single();
            }
            Assert.Equal("anna", loaded.User.Single().UserName);
        }

        [DatabaseFact]
        public void Holidays()
        {
            RoundTrip(() => new HolidayRepository(), new Holiday { HolidayDate = Day, Active = true }, x => x.HolidayId, x => x.HolidayDate = Day.AddDays(1), x => x.HolidayDate);
        }

        [DatabaseFact]
        public void Projects()
        {
            var project = new Project { ProjectName = "Atlas", UserId = 2, ProjectStatusId = 4, CurrentStagesVersion = 7, CopyEditing = "done" };
            var found = RoundTrip(() => new ProjectRepository(), project, x => x.ProjectId, x => x.ProjectName = "Atlas 2", x => x.ProjectName);
            // Whatever status, version and copy-editing values the new project had, the stored one
            // holds 1, 1 and an empty string.
            Assert.Equal((1, 1, ""), (found.ProjectStatusId, found.CurrentStagesVersion, found.CopyEditing));
        }

        [DatabaseFact]
        public void DeleteAllRemovesTheProjectWithItsStagesAndBusyPeriodsOnly()
        {
            var project = AddProject(2);
            var other = AddProject(2);
            AddPeriod(AddStage(project.ProjectId, 2, 0, 2).ProjectStageId, 0, 1);
            var kept = AddPeriod(AddStage(other.ProjectId, 2, 0, 2).ProjectStageId, 0, 1);

            // DeleteAll writes at once, with no Save. The second call, for a project already gone,
            // must do nothing and not throw.
            using (var repository = new ProjectRepository())
                repository.DeleteAll(project.ProjectId);
            using (var repository = new ProjectRepository())
                repository.DeleteAll(project.ProjectId);

            // Only the other project, its stage and its period remain; the deleted project's stage
            // and busy period went with it.
            using (var repository = new ProjectRepository())
                Assert.Equal(other.ProjectId, repository.All.Single().ProjectId);
            using (var repository = new ProjectStageRepository())
                Assert.Equal(other.ProjectId, repository.All.Single().ProjectId);
            using (var repository = new StageBusyPeriodRepository())
                Assert.Equal(kept.StageBusyPeriodId, repository.All.Single().StageBusyPeriodId);
        }

        [DatabaseFact]
        public void ProjectStages()
        {
            var stage = new ProjectStage { ProjectId = 1, UserId = 2, StageName = "Layout", StageStatusId = 3, CurrentStageVersion = 4 };
            var found = RoundTrip(() => new ProjectStageRepository(), stage, x => x.ProjectStageId, x => x.StageName = "Maps", x => x.StageName);
            // As with projects, the status and version come back as 1, ConflictNote as empty and
            // hasConfilct as false, whatever was set before.
            Assert.Equal((1, 1, "", false), (found.StageStatusId, found.CurrentStageVersion, found.ConflictNote, found.hasConfilct));
        }

        [DatabaseFact]
        public void ChangeNextStageStatusToSkipsDoneStagesAndGivesZeroAfterTheLast()
        {
            var project = AddProject(2);
            var first = AddStage(project.ProjectId, 2, 0, 1, orderNum: 1);
            AddStage(project.ProjectId, 2, 1, 2, statusId: 3, orderNum: 2);
            var third = AddStage(project.ProjectId, 2, 2, 3, orderNum: 3);
            AddStage(AddProject(2).ProjectId, 2, 2, 3, orderNum: 2);

            using (var repository = new ProjectStageRepository())
            {
                // From first, the next stage is third: the status-3 stage between them is skipped,
                // and the order-2 stage of another project is not taken.
                Assert.Equal(third.ProjectStageId, repository.ChangeNextStageStatusTo(first.ProjectStageId, 2));
                // After the last stage, and for a stage id that does not exist, the result is 0.
                Assert.Equal(0, repository.ChangeNextStageStatusTo(third.ProjectStageId, 2));
                Assert.Equal(0, repository.ChangeNextStageStatusTo(999, 2));
            }
            // A new repository sees status 2, so the change was written without a call to Save.
            using (var repository = new ProjectStageRepository())
                Assert.Equal(2, repository.Find(third.ProjectStageId).StageStatusId);
        }

        [DatabaseFact]
        public void ProjectStatuses()
        {
            RoundTrip(() => new ProjectStatusRepository(), new ProjectStatus { StatusName = "open" }, x => x.ProjectStatusId, x => x.StatusName = "closed", x => x.StatusName);
        }

        [DatabaseFact]
        public void StageBusyPeriods()
        {
            var period = new StageBusyPeriod { ProjectStageId = 1, PeriodStart = Day, PeriodEnd = Day.AddDays(1) };
            var found = RoundTrip(() => new StageBusyPeriodRepository(), period, x => x.StageBusyPeriodId, x => x.PeriodEnd = Day.AddDays(2), x => x.PeriodEnd);
            // AddDate is filled in even though the period never set it.
            Assert.NotEqual(default(DateTime), found.AddDate);

            AddPeriod(1, 0, 1);
            AddPeriod(1, 2, 3);
            var kept = AddPeriod(2, 0, 1);
            // This DeleteAll takes a ProjectStageId and removes only that stage's periods, again
            // without Save.
            using (var repository = new StageBusyPeriodRepository())
                repository.DeleteAll(1);
            using (var repository = new StageBusyPeriodRepository())
                Assert.Equal(kept.StageBusyPeriodId, repository.All.Single().StageBusyPeriodId);
        }

        [DatabaseFact]
        public void StageStatuses()
        {
            RoundTrip(() => new StageStatusRepository(), new StageStatus { Name = "late" }, x => x.StageStatusId, x => x.Name = "on hold", x => x.Name);
        }

        [DatabaseFact]
        public void UserHolidays()
        {
            RoundTrip(() => new UserHolidayRepository(), new UserHoliday { UserId = 2, DayOfWeekFree = 5 }, x => x.UserHolidayId, x => x.DayOfWeekFree = 6, x => x.DayOfWeekFree);
        }

        [DatabaseFact]
        public void UserTypes()
        {
            RoundTrip(() => new UserTypeRepository(), new UserType { UserTypeName = "editor" }, x => x.UserTypeId, x => x.UserTypeName = "manager", x => x.UserTypeName);
        }

        [DatabaseFact]
        public void Workflows()
        {
            RoundTrip(() => new WorkflowRepository(), new Workflow { Name = "Atlas", Active = true }, x => x.WorkflowId, x => x.Name = "Atlas 2", x => x.Name);
        }

        [DatabaseFact]
        public void WorkflowStagesStoreANullShortNameAsEmpty()
        {
            var stage = new WorkflowStage { WorkflowId = 1, StageName = "Layout", WorkingDays = 1.5m };
            var found = RoundTrip(() => new WorkflowStageRepository(), stage, x => x.WorkflowStageId, x => x.WorkingDays = 0.5m, x => x.WorkingDays);
            Assert.Equal("", found.ShortName);
        }

        [DatabaseFact]
        public async Task UserStoreKeepsUsersAndTheirIdentityFields()
        {
            var user = AddUser("anna", 2);
            using (var store = new UserStore())
            {
                // Id and UserId hold the same value.
                Assert.Equal(user.UserId, (await store.FindByNameAsync("anna")).Id);
                Assert.Equal(user.UserId, (await store.FindByEmailAsync("anna@example.org")).Id);
                var found = await store.FindByIdAsync(user.UserId);
                Assert.NotEqual(default(DateTime), found.AddDate);
                await store.SetPasswordHashAsync(found, "hash");
                await store.SetSecurityStampAsync(found, "stamp");
                await store.SetEmailConfirmedAsync(found, false);
                // After this update the user is no longer found by name or id, but is still found
                // by email with the hash, stamp and unconfirmed flag set here.
                await store.UpdateAsync(found);
                // An empty name is rejected with ArgumentException rather than looked up.
                await Assert.ThrowsAsync<ArgumentException>(() => store.FindByNameAsync(""));
            }
            using (var store = new UserStore())
            {
                Assert.Null(await store.FindByNameAsync("anna"));
                Assert.Null(await store.FindByIdAsync(user.UserId));
                var inactive = await store.FindByEmailAsync("anna@example.org");
                Assert.Equal(("hash", "stamp", false), (await store.GetPasswordHashAsync(inactive), await store.GetSecurityStampAsync(inactive), await store.GetEmailConfirmedAsync(inactive)));
                // DeleteAsync removes even the user that the name and id lookups no longer find,
                // which leaves Users empty.
                await store.DeleteAsync(inactive);
            }
            using (var store = new UserStore())
                Assert.Empty(store.Users);
        }
    }
}
