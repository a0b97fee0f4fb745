// What the web application's controllers do with the data layer, in one run on the database that
// `sqlite3 mschedule.db < src/schema.sql` makes in the working directory.
using System;
using System.Linq;
using Data;

// Midnight of the current day, so each AddDays offset below is a whole number of days from it.
var today = DateTime.Now.Date;

var department = new Department { DepartmentName = "Cartography", DepartmentShortName = "CAR", Color = "#3366cc", ImpactCapacity = true };
using (var departments = new DepartmentRepository())
{
    // DepartmentId stays 0 until Save fills it in, as RoundTrip in the repository tests checks, so
    // the department is saved before its id is printed and reused for users and stages.
    departments.InsertOrUpdate(department);
    departments.Save();
}
var userType = new UserType { UserTypeName = "Designer" };
using (var userTypes = new UserTypeRepository())
{
    userTypes.InsertOrUpdate(userType);
    userTypes.Save();
}
Console.WriteLine($"Department {department.DepartmentId}, user type {userType.UserTypeId}");

// Both users share the department and user type saved above; their Id values are filled in by
// CreateAsync and are used for the stages and the project below.
var manager = new User { UserName = "manager", Email = "manager@example.org", DepartmentId = department.DepartmentId, UserTypeId = userType.UserTypeId, IsActive = true };
var designer = new User { UserName = "designer", Email = "designer@example.org", DepartmentId = department.DepartmentId, UserTypeId = userType.UserTypeId, IsActive = true };
using (var store = new UserStore())
{
    await store.CreateAsync(manager);
    await store.CreateAsync(designer);
    // Looking the designer up by name and by email gives back the same Id that CreateAsync filled
    // in.
    Console.WriteLine($"Users {manager.Id} and {designer.Id}; 'designer' found by name: {(await store.FindByNameAsync("designer")).Id}, by email: {(await store.FindByEmailAsync("designer@example.org")).Id}");
}

var workflow = new Workflow { Name = "Atlas", Series = "Maps", Active = true };
using (var workflows = new WorkflowRepository())
{
    workflows.InsertOrUpdate(workflow);
    workflows.Save();
}
using (var workflowStages = new WorkflowStageRepository())
{
    // Three stages with OrderNum 1 to 3, each given to the designer and marked to count against
    // capacity.
    foreach (var (name, order) in new[] { ("Drawing", 1), ("Proofs", 2), ("Print", 3) })
        workflowStages.InsertOrUpdate(new WorkflowStage { WorkflowId = workflow.WorkflowId, DepartmentId = department.DepartmentId, UserId = designer.Id, StageName = name, OrderNum = order, WorkingDays = 2.5m, ImpactCapacity = true });
    workflowStages.Save();
}
// DuplicateWorkflow returns the id of a new workflow whose name starts with the original's plus "
// - copy - " and which holds copies of these stages; the copy is not used further.
Console.WriteLine($"Workflow {workflow.WorkflowId} copied as workflow {await HelperProject.DuplicateWorkflow(workflow.WorkflowId)}");

var project = new Project { ProjectName = "Atlas of Europe", WorkflowId = workflow.WorkflowId, WorkflowName = workflow.Name, UserId = manager.Id, PrinterDate = today.AddDays(30), ExFactoryDate = today.AddDays(40) };
using (var projects = new ProjectRepository())
{
    projects.InsertOrUpdate(project);
    projects.Save();
}
// CopyWorkflowToProject returns true once the workflow's stages exist as stages of the project
// with status 1, which the code below then reads.
Console.WriteLine($"Project {project.ProjectId} built from the workflow: {await HelperProject.CopyWorkflowToProject(project.ProjectId, workflow.WorkflowId)}");

using (var stages = new ProjectStageRepository())
{
    // The project's stage with the lowest OrderNum, the one copied from the stage with OrderNum 1.
    var first = stages.All.Where(x => x.ProjectId == project.ProjectId).OrderBy(x => x.OrderNum).First();
    // Both end dates are set three days ahead, and the stage is saved before a busy period from
    // today to that day is tied to its ProjectStageId.
    first.StageEndWorkingDate = first.StageEndDate = today.AddDays(3);
    stages.InsertOrUpdate(first);
    stages.Save();
    using (var periods = new StageBusyPeriodRepository())
    {
        periods.InsertOrUpdate(new StageBusyPeriod { ProjectStageId = first.ProjectStageId, PeriodStart = today, PeriodEnd = today.AddDays(3) });
        periods.Save();
    }
    Console.WriteLine($"Stages: {string.Join(", ", stages.All.Where(x => x.ProjectId == project.ProjectId).OrderBy(x => x.OrderNum).Select(x => x.ProjectStageId + " " + x.StageName))}");
    // As the repository tests show, this gives status 3 to the next stage of the same project by
    // OrderNum that is not already in status 3, writes it without Save, and returns that stage's
    // id, or 0 when there is none.
    Console.WriteLine($"Stage after stage {first.ProjectStageId} set to done: {stages.ChangeNextStageStatusTo(first.ProjectStageId, 3)}");
}

using (var holidays = new HolidayRepository())
{
    // Two days ahead, so it falls in this week's range; GetHolidaysCollide counts a range's start
    // day but not its end day.
    holidays.InsertOrUpdate(new Holiday { HolidayDate = today.AddDays(2), Active = true });
    holidays.Save();
}

// The first range covers the dates of the first stage changed above; the second lies a month
// later.
Console.WriteLine($"Free users this week: [{string.Join(", ", HelperProject.GetUsersAvailable(department.DepartmentId, today, today.AddDays(7)))}], next month: [{string.Join(", ", HelperProject.GetUsersAvailable(department.DepartmentId, today.AddDays(30), today.AddDays(37)))}]");
Console.WriteLine($"Stages colliding this week: [{string.Join(", ", HelperProject.GetStagesCollide(today, today.AddDays(7)).Select(x => x.ProjectStageId))}]; of the designer tomorrow: [{string.Join(", ", HelperProject.GetStagesCollideUser(designer.Id, today.AddDays(1)).Select(x => x.ProjectStageId))}]");
Console.WriteLine($"Holidays this week: [{string.Join(", ", HelperProject.GetHolidaysCollide(today, today.AddDays(7)).AsEnumerable().Select(x => x.HolidayDate.ToShortDateString()))}]");
