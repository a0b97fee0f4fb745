/*
 * Scheduling helpers over the repositories. DuplicateWorkflow copies a workflow's stages into a
 * new workflow, and CopyWorkflowToProject copies them into a project, both in OrderNum order. The
 * collision queries return stages, busy periods or holidays that overlap a date range; they can be
 * narrowed to one user and can exclude a given stage. GetUsersAvailable subtracts the busy users
 * from a department's active users. Methods that return IQueryable leave their repository's
 * context open, so the caller's enumeration runs against it.
 */
namespace Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public static class HelperProject
    {
        /// <summary>
        /// Copies a workflow and its stages and returns the new WorkflowId. The source workflow
        /// must exist, because its fields are read without a null check.
        /// </summary>
        public async static Task<int> DuplicateWorkflow(int workflowId)
        {
            int newWorkflowId = 0;

                using WorkflowRepository wRep = new WorkflowRepository();
                using WorkflowStageRepository wsRep = new WorkflowStageRepository();

                using WorkflowStageRepository stageRep = new WorkflowStageRepository();

                    // This query is deferred and runs at the foreach below, after the new workflow
                    // is saved. It uses its own context, so stages added to wsRep never appear in
                    // it.
                    var stageBaseItems = stageRep.All.Where(x => x.WorkflowId == workflowId).OrderBy(x => x.OrderNum);
                    var wOld = await wRep.FindAsync(workflowId);
                    Workflow wNew = new Workflow();
                         
                        wNew.Active = wOld.Active;
                        // The copy's name is the original name plus the current date and time, in
                        // the current culture's short formats.
                        wNew.Name = wOld.Name +" - copy - "+ DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                        wNew.Series = wOld.Series;
                        wRep.InsertOrUpdate(wNew);
                        // Saving here makes the database assign WorkflowId, which every copied
                        // stage needs as its foreign key. Before this save wNew.WorkflowId is
                        // still zero.
                        wRep.Save();
                    
                    newWorkflowId = wNew.WorkflowId;

                    // Each source stage is copied field by field, except its key and its workflow
                    // id. All copies are saved together by the single Save after the loop.
                    foreach (var item in stageBaseItems)
                    {
                        WorkflowStage wNewStage = new WorkflowStage();
                        wNewStage.WorkflowId = newWorkflowId;
                        wNewStage.DepartmentId = item.DepartmentId;
                        wNewStage.UserId = item.UserId;
                        wNewStage.StageName = item.StageName;
                        wNewStage.ShortName = item.ShortName;
                        wNewStage.ImpactCapacity = item.ImpactCapacity;
                        wNewStage.PrinterStage = item.PrinterStage;
                        wNewStage.UserAutoAssign = item.UserAutoAssign;
                        wNewStage.Infolist = item.Infolist;
                        wNewStage.WorkingDays = item.WorkingDays;
                        wNewStage.ElapsedTime = item.ElapsedTime;
                        wNewStage.Color = item.Color;
                        wNewStage.OrderNum = item.OrderNum;
                        wsRep.InsertOrUpdate(wNewStage);
                    }
                    wsRep.Save();
                    newWorkflowId = wNew.WorkflowId;

            return newWorkflowId;
        }

        /// <summary>
        /// Creates one project stage for each stage of the workflow and completes synchronously.
        /// The result is true after every stage is saved. It is false at the first exception, and
        /// stages saved before that point stay saved.
        /// </summary>
        public static Task<bool> CopyWorkflowToProject(int projectId,int workflowId)
        {

            using WorkflowStageRepository wsRep = new WorkflowStageRepository();

                using ProjectStageRepository projStageRep = new ProjectStageRepository();

                    using ProjectRepository proRep = new ProjectRepository();
                    // This is read outside the try, so a missing project throws to the caller
                    // instead of returning false.
                    int projectManagerId = proRep.Find(projectId).UserId;
                    var stageBaseItems = wsRep.All.Where(x => x.WorkflowId == workflowId).OrderBy(x => x.OrderNum);
                    foreach (var item in stageBaseItems)
                    {
                        try
                        {
                            ProjectStage NewStage = new ProjectStage();
                            NewStage.ProjectId = projectId;
                            NewStage.WorkflowStageId = item.WorkflowStageId;
                            
                            NewStage.DepartmentId = item.DepartmentId;
                            // Department id 2 takes the project's UserId. Every other department
                            // keeps the user set on the workflow stage.
                            if (NewStage.DepartmentId == 2)
                            {
                                NewStage.UserId = projectManagerId;
                            }
                            else
                            {
                                NewStage.UserId = item.UserId;
                            }

                            NewStage.StageName = item.StageName;
                            // An empty ShortName is skipped, which leaves the new stage's
                            // ShortName null.
                            if (item.ShortName != "")
                            {
                                NewStage.ShortName = item.ShortName;
                            }                
                            NewStage.ImpactCapacity = item.ImpactCapacity;
                            NewStage.PrinterStage = item.PrinterStage;
                            NewStage.UserAutoAssign = item.UserAutoAssign;
                            NewStage.Infolist = item.Infolist;
                            NewStage.WorkingDays = item.WorkingDays;
                            NewStage.ElapsedTime = item.ElapsedTime;
                            NewStage.Color = item.Color;
                            NewStage.OrderNum = item.OrderNum;
                            // All three dates start at today's date with the time part zeroed.
                            NewStage.StageStartDate = DateTime.Now.Date;
                            NewStage.StageEndWorkingDate = DateTime.Now.Date;
                            NewStage.StageEndDate = DateTime.Now.Date;
                            projStageRep.InsertOrUpdate(NewStage);
                            // Saving inside the loop commits each stage on its own, so a failure
                            // part way through leaves the earlier stages in place.
                            projStageRep.Save();
                        }
                        catch (Exception)
                        {
                            return Task.FromResult(false);
                        }
                    }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Returns the first id from GetUsersAvailable, or 0 when no user is free. No ordering is
        /// applied, so which user comes first depends on the database.
        /// </summary>
        public static int GetUserAvailable(int departmentId, DateTime startDate, DateTime endWorkingDate, int stageId)
        {
            
            return GetUsersAvailable(departmentId, startDate, endWorkingDate, stageId).FirstOrDefault();
        }

        public static List<int> GetUsersAvailable(int departmentId, DateTime startDate, DateTime endWorkingDate, int stageId = 0)
        {
            using UserStore _store = new UserStore();
            
            // These are the ids of users holding an overlapping unfinished stage. A user with
            // several such stages appears several times.
            var busyList = GetBusyUsers(departmentId, startDate, endWorkingDate, stageId).Select(x => x.UserId).ToList();

            // Candidates are the department's active users, leaving out user id 1.
            var departmentUsers = _store.Users.Where(x => x.UserId != 1).Where(x => x.DepartmentId == departmentId && x.IsActive == true).Select(x => x.UserId).ToList();
            // Except is a set difference that also drops duplicates: department users {4, 5, 6}
            // minus busy users {5, 5} gives {4, 6}.
            var availableUsers = departmentUsers.Except(busyList);

            return availableUsers.ToList();
        }

        /// <summary>
        /// Finds unfinished stages, excluding user id 1, whose dates overlap the range and whose
        /// assigned user belongs to the department. The department is taken from the user, not from
        /// the stage.
        /// </summary>
        public static IQueryable<ProjectStage> GetBusyUsers(int departmentId, DateTime startDate, DateTime endWorkingDate, int stageId = 0)
        {
            int statusDone = 3;
            ProjectStageRepository _store = new ProjectStageRepository();

            // The overlap test is inclusive at both ends and uses StageEndDate. A stage from day 1
            // to day 5 matches a range starting on day 5; a stage ending on day 4 does not.
            var list = _store.All.Where(x => x.StageStatusId != statusDone).Where(x => x.UserId != 1).
                                    Where(x => x.User.DepartmentId == departmentId).
                                    Where(x => !(x.StageStartDate > endWorkingDate || x.StageEndDate < startDate));

            // A positive stageId leaves that stage out, so the stage being scheduled does not
            // count against its own user.
            if (stageId > 0)
            {
                list = list.Where(x => x.ProjectStageId != stageId);
            }


            return list;
        }

        /// <summary>
        /// Returns every active department user except id 1, the same list GetUsersAvailable starts
        /// from. The dates and stageId are not read.
        /// </summary>
        public static List<int> GetAllUsersForStage(int departmentId, DateTime startDate, DateTime endWorkingDate, int stageId)
        {
            using UserStore _store = new UserStore();
            var avList = _store.Users.Where(x => x.UserId != 1).Where(x => x.DepartmentId == departmentId && x.IsActive == true).Select(x => x.UserId).ToList();
            return avList;
        }

        /// <summary>
        /// Returns unfinished, capacity-counting stages with a user id above 1 that overlap the
        /// range, ordered by start date. A positive userId narrows the result to that user.
        /// </summary>
        public static IOrderedQueryable<ProjectStage> GetStagesCollide(DateTime startDate, DateTime endDate, int stageId = 0, int userId = 0)
        {
            ProjectStageRepository _store = new ProjectStageRepository();

            int statusDone = 3;

            var ganntStageList = _store.All.Where(x => x.StageStatusId != statusDone && x.UserId > 1 && x.ImpactCapacity == true);
            if (userId > 0)
            {
                ganntStageList = ganntStageList.Where(x => x.UserId == userId);
            }

            if (stageId > 0)
            {
                using ProjectStageRepository projRepo = new ProjectStageRepository();
                // A positive stageId drops that stage and every other stage of its project, so
                // only other projects' stages count. The stage must exist; otherwise Find returns
                // null and this line throws.
                int stageProjId = projRepo.Find(stageId).ProjectId;
                ganntStageList = ganntStageList.Where(x => x.ProjectStageId != stageId && x.ProjectId != stageProjId);
            }
            // The end test uses StageEndWorkingDate and is exclusive: a stage whose working end
            // equals startDate does not collide. A stage starting exactly on endDate does collide.
            ganntStageList = ganntStageList.Where(x => !(x.StageStartDate > endDate || x.StageEndWorkingDate <= startDate));

            return ganntStageList.OrderBy(x => x.StageStartDate);
        }

        /// <summary>
        /// Applies the same filters as GetStagesCollide to each stage's busy periods instead of its
        /// whole span, ordered by period start.
        /// </summary>
        public static IQueryable<StageBusyPeriod> GetStagesCollideWorkingPeriods(int userId, DateTime startDate, DateTime endDate, int stageId = 0)
        {
            StageBusyPeriodRepository _store = new StageBusyPeriodRepository();

            int statusDone = 3;

            var busyTasks = _store.All.Where(x => x.ProjectStage.StageStatusId != statusDone && x.ProjectStage.UserId > 1 && x.ProjectStage.ImpactCapacity == true);
            if (userId > 0)
            {
                busyTasks = busyTasks.Where(x => x.ProjectStage.UserId == userId);
            }

            if (stageId > 0)
            {
                using ProjectStageRepository projRepo = new ProjectStageRepository();
                int stageProjId = projRepo.Find(stageId).ProjectId;
                busyTasks = busyTasks.Where(x => x.ProjectStageId != stageId && x.ProjectStage.ProjectId != stageProjId);
            }
            // A period whose PeriodEnd equals startDate is not counted.
            busyTasks = busyTasks.Where(x => !(x.PeriodStart > endDate || x.PeriodEnd <= startDate));

            return busyTasks.OrderBy(x => x.PeriodStart);
        }

        /// <summary>
        /// Returns the stages whose busy periods contain the single instant startDate, ordered by
        /// stage start date.
        /// </summary>
        public static IQueryable<ProjectStage> GetStagesCollideUser(int userId, DateTime startDate, int stageId = 0)
        {
            StageBusyPeriodRepository _store = new StageBusyPeriodRepository();
            // With endDate equal to startDate, the overlap test below keeps periods where
            // PeriodStart <= startDate < PeriodEnd. For startDate 10, a period from 8 to 10 is
            // dropped and one from 10 to 12 is kept.
            var endDate = startDate;
            int statusDone = 3;
            var busyTasks = _store.All.Where(x => x.ProjectStage.StageStatusId != statusDone && x.ProjectStage.UserId > 1 && x.ProjectStage.ImpactCapacity == true);

            if (userId > 0)
            {
                busyTasks = busyTasks.Where(x => x.ProjectStage.UserId == userId);
            }

            if (stageId > 0)
            {
                int stageProjId = 0;
                using (ProjectStageRepository projRepo = new ProjectStageRepository())
                {
                    stageProjId = projRepo.Find(stageId).ProjectId;
                }
                    busyTasks = busyTasks.Where(x => x.ProjectStageId != stageId && x.ProjectStage.ProjectId != stageProjId);
            }
            busyTasks = busyTasks.Where(x => !(x.PeriodStart > endDate || x.PeriodEnd <= startDate));



            // A stage with several matching periods is returned once per period.
            return busyTasks.Select(x => x.ProjectStage).OrderBy(x => x.StageStartDate);
        }

        /// <summary>
        /// Returns active holidays from startDate up to but not including endDate, earliest first.
        /// </summary>
        public static IOrderedQueryable<Holiday> GetHolidaysCollide(DateTime startDate, DateTime endDate)
        {

            HolidayRepository _store = new HolidayRepository();
            return _store.All.Where(x => x.HolidayDate < endDate && x.HolidayDate >= startDate).Where(x => x.Active == true).OrderBy(x => x.HolidayDate);

        }

        /// <summary>
        /// True when any active holiday falls in that same half-open range. EveryYear is not read,
        /// so a date matches only in its stored year.
        /// </summary>
        public static bool HolidaysCollide(DateTime startDate, DateTime endDate)
        {
            

            using HolidayRepository _store = new HolidayRepository();
            return _store.All.Where(x => x.HolidayDate < endDate && x.HolidayDate >= startDate).Where(x => x.Active == true).Any();

        } 
    }
}
