/*
 * Base for the database tests. xUnit creates a new instance of the test class for each test, so
 * the constructor gives every test an empty database in the working directory, built from the
 * schema. The static helpers then add rows through the data layer's own repositories and
 * UserStore. Parallel runs are turned off for the whole assembly because every test deletes and
 * rebuilds the same mschedule.db file. Day fixes the date that the helpers count offsets from, so
 * results do not depend on when the tests run.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Data.Tests
{
    /// <summary>
    /// A test that needs the database: System.Data.SQLite ships its native library for x64 only.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public DatabaseFactAttribute()
        {
            // On any other process architecture the test is marked as skipped, so it is not run
            // against a native library that cannot load.
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "System.Data.SQLite has no native library for " + RuntimeInformation.ProcessArchitecture;
        }
    }

    /// <summary>
    /// Each test starts on a fresh mschedule.db, made from src/schema.sql where the connection
    /// string MSCHEDULEEntities finds it.
    /// </summary>
    public abstract class DatabaseTest
    {
        protected static readonly DateTime Day = new DateTime(2027, 3, 1);

        protected DatabaseTest()
        {
            // The write-ahead log and shared-memory files are deleted too, so nothing from an
            // earlier test survives; File.Delete does nothing when a file is missing.
            foreach (var file in new[] { "mschedule.db", "mschedule.db-wal", "mschedule.db-shm" })
                File.Delete(file);
            using (var connection = new SQLiteConnection("data source=mschedule.db"))
            {
                connection.Open();
                // schema.sql is read from the test binaries' folder, while the relative data
                // source creates the database in the working directory.
                using (var command = new SQLiteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")), connection))
                    command.ExecuteNonQuery();
            }
        }

        protected static User AddUser(string userName, int departmentId, bool isActive = true)
        {
            var user = new User { UserName = userName, Email = userName + "@example.org", DepartmentId = departmentId, UserTypeId = 1, IsActive = isActive };
            // The task is waited on so the helper stays synchronous; the user's ids are set by the
            // time it returns.
            using (var store = new UserStore())
                store.CreateAsync(user).Wait();
            return user;
        }

        protected static Project AddProject(int userId)
        {
            var project = new Project { ProjectName = "Atlas", UserId = userId };
            using (var repository = new ProjectRepository())
            {
                repository.InsertOrUpdate(project);
                repository.Save();
            }
            return project;
        }

        /// <summary>
        /// Adds a stage from day 'from' to day 'to' after Day, then gives it statusId.
        /// </summary>
        protected static ProjectStage AddStage(int projectId, int userId, int from, int to, int statusId = 1, bool impactCapacity = true, int orderNum = 1)
        {
            var stage = new ProjectStage { ProjectId = projectId, UserId = userId, OrderNum = orderNum, ImpactCapacity = impactCapacity,
                StageStartDate = Day.AddDays(from), StageEndWorkingDate = Day.AddDays(to), StageEndDate = Day.AddDays(to) };
            using (var repository = new ProjectStageRepository())
            {
                repository.InsertOrUpdate(stage);
                repository.Save();
                // A status given at insert does not survive it: ProjectStages in RepositoryTests
                // expects 1 after inserting 3. So the status is applied by a second save as an
                // update.
                stage.StageStatusId = statusId;
                repository.InsertOrUpdate(stage);
                repository.Save();
            }
            return stage;
        }

        protected static StageBusyPeriod AddPeriod(int stageId, int from, int to)
        {
            var period = new StageBusyPeriod { ProjectStageId = stageId, PeriodStart = Day.AddDays(from), PeriodEnd = Day.AddDays(to) };
            using (var repository = new StageBusyPeriodRepository())
            {
                repository.InsertOrUpdate(period);
                repository.Save();
            }
            return period;
        }

        protected static WorkflowStage AddWorkflowStage(int workflowId, int departmentId, int userId, int orderNum, string shortName)
        {
            var stage = new WorkflowStage { WorkflowId = workflowId, DepartmentId = departmentId, UserId = userId, OrderNum = orderNum,
                StageName = "Stage " + orderNum, ShortName = shortName, WorkingDays = 0.5m, Color = "#fc0", ImpactCapacity = true };
            using (var repository = new WorkflowStageRepository())
            {
                repository.InsertOrUpdate(stage);
                repository.Save();
            }
            return stage;
        }
    }
}
