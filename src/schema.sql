-- SQLite schema of the MSCHEDULEEntities model: one table an entity set, columns under the
-- property names. Make the database with: sqlite3 mschedule.db < src/schema.sql

-- Write-ahead logging lets one context save while another still reads, as CopyWorkflowToProject
-- does; without it SQLite answers "database is locked".
PRAGMA journal_mode=WAL;

CREATE TABLE [ProjectStatus] (
    ProjectStatusId INTEGER PRIMARY KEY,
    StatusName nvarchar
);
CREATE TABLE [StageStatus] (
    StageStatusId INTEGER PRIMARY KEY,
    Name nvarchar
);
CREATE TABLE [UserType] (
    UserTypeId INTEGER PRIMARY KEY,
    UserTypeName nvarchar
);
CREATE TABLE [Holiday] (
    HolidayId INTEGER PRIMARY KEY,
    HolidayDate datetime NOT NULL,
    EveryYear bit NOT NULL,
    Active bit NOT NULL
);
CREATE TABLE [Department] (
    DepartmentId INTEGER PRIMARY KEY,
    DepartmentName nvarchar,
    DepartmentShortName nvarchar,
    Color nvarchar,
    ImpactCapacity bit NOT NULL
);
CREATE TABLE [User] (
    UserId INTEGER PRIMARY KEY,
    UserTypeId int NOT NULL REFERENCES [UserType],
    DepartmentId int NOT NULL REFERENCES [Department],
    UserName nvarchar,
    Email nvarchar,
    PasswordHash nvarchar,
    Name nvarchar,
    AddDate datetime NOT NULL,
    LastEditDate datetime NOT NULL,
    LastLoginDate datetime,
    WorkingDays nvarchar,
    SecurityStamp nvarchar,
    IsActive bit NOT NULL
);
CREATE TABLE [Workflow] (
    WorkflowId INTEGER PRIMARY KEY,
    Name nvarchar,
    Series nvarchar,
    Active bit NOT NULL
);
CREATE TABLE [UserHoliday] (
    UserHolidayId INTEGER PRIMARY KEY,
    UserId int NOT NULL REFERENCES [User],
    DayOfWeekFree int NOT NULL
);
CREATE TABLE [Project] (
    ProjectId INTEGER PRIMARY KEY,
    ProjectStatusId int NOT NULL REFERENCES [ProjectStatus],
    WorkflowId int NOT NULL,
    UserId int NOT NULL REFERENCES [User],
    WorkflowName nvarchar,
    ProjectName nvarchar,
    PrinterDate datetime NOT NULL,
    ExFactoryDate datetime NOT NULL,
    TextUpdate nvarchar,
    MapsUpdate nvarchar,
    CopyEditing nvarchar,
    ProjectDays int NOT NULL,
    AddDate datetime NOT NULL,
    LastEditDate datetime NOT NULL,
    CurrentStagesVersion int NOT NULL,
    ISBN nvarchar
);
CREATE TABLE [WorkflowStage] (
    WorkflowStageId INTEGER PRIMARY KEY,
    WorkflowId int NOT NULL REFERENCES [Workflow],
    UserId int NOT NULL REFERENCES [User],
    DepartmentId int NOT NULL REFERENCES [Department],
    StageName nvarchar,
    ShortName nvarchar,
    Infolist nvarchar,
    WorkingDays decimal(18,2) NOT NULL,
    ElapsedTime decimal(18,2) NOT NULL,
    OrderNum int NOT NULL,
    Color nvarchar,
    UserAutoAssign bit NOT NULL,
    ImpactCapacity bit NOT NULL,
    PrinterStage bit NOT NULL
);
CREATE TABLE [ProjectStage] (
    ProjectStageId INTEGER PRIMARY KEY,
    ProjectId int NOT NULL REFERENCES [Project],
    WorkflowStageId int NOT NULL,
    DepartmentId int REFERENCES [Department],
    UserId int NOT NULL REFERENCES [User],
    StageStatusId int NOT NULL REFERENCES [StageStatus],
    StageName nvarchar,
    ShortName nvarchar,
    Infolist nvarchar,
    WorkingDays decimal(18,2) NOT NULL,
    ElapsedTime decimal(18,2) NOT NULL,
    OrderNum int NOT NULL,
    StageStartDate datetime NOT NULL,
    StageEndWorkingDate datetime NOT NULL,
    StageEndDate datetime NOT NULL,
    AddDate datetime NOT NULL,
    LastEditDate datetime NOT NULL,
    LastStatusChange datetime NOT NULL,
    Color nvarchar,
    Notes nvarchar,
    CurrentStageVersion int NOT NULL,
    hasConfilct bit NOT NULL,
    isConflictResolved bit NOT NULL,
    ConflictResolvedDate datetime NOT NULL,
    ConflictNote nvarchar,
    UserAutoAssign bit NOT NULL,
    ImpactCapacity bit NOT NULL,
    PrinterStage bit NOT NULL
);
CREATE TABLE [StageBusyPeriod] (
    StageBusyPeriodId INTEGER PRIMARY KEY,
    ProjectStageId int NOT NULL REFERENCES [ProjectStage],
    PeriodStart datetime NOT NULL,
    PeriodEnd datetime NOT NULL,
    AddDate datetime NOT NULL
);

INSERT INTO ProjectStatus (ProjectStatusId, StatusName) VALUES (1, 'new');
INSERT INTO StageStatus (StageStatusId, Name) VALUES (1, 'new'), (3, 'done');
