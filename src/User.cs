/*
 * User entity, also used as the ASP.NET Identity user with an int key. The constructor starts
 * every navigation collection as an empty set, so new users never hold null collections. UserStore
 * reads PasswordHash, SecurityStamp and Email from here. It also treats IsActive as both the
 * email-confirmed flag and the filter for lookups by id and name.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNet.Identity;

namespace Data
{
    public class User : Microsoft.AspNet.Identity.IUser<int>
    {
        public User()
        {
            this.UserHoliday = new HashSet<UserHoliday>();
            this.Project = new HashSet<Project>();
            this.ProjectStage = new HashSet<ProjectStage>();
            this.WorkflowStage = new HashSet<WorkflowStage>();
        }
        public int UserId { get; set; }
        public int UserTypeId { get; set; }
        public int DepartmentId { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string PasswordHash { get; set; }
        public string Name { get; set; }
        public System.DateTime AddDate { get; set; }
        public System.DateTime LastEditDate { get; set; }
        /// <summary>
        /// Nullable, so a user who has never logged in has no value here.
        /// </summary>
        public Nullable<System.DateTime> LastLoginDate { get; set; }
        public string WorkingDays { get; set; }
        public string SecurityStamp { get; set; }
        public bool IsActive { get; set; }
        public virtual UserType UserType { get; set; }
        public virtual ICollection<UserHoliday> UserHoliday { get; set; }
        public virtual ICollection<Project> Project { get; set; }
        public virtual Department Department { get; set; }
        public virtual ICollection<ProjectStage> ProjectStage { get; set; }
        public virtual ICollection<WorkflowStage> WorkflowStage { get; set; }

        /// <summary>
        /// Maps Identity's Id onto UserId, so reading or setting either one changes the same key.
        /// </summary>
        public int Id { get => UserId; set => UserId = value; }
    }
}
