/*
 * Implements the ASP.NET Identity user, password, security-stamp and email stores over the User
 * table, using one database context owned by the store. CreateAsync, DeleteAsync and UpdateAsync
 * save immediately. The Set methods only change the object in memory, so those values persist only
 * when the user is later saved through CreateAsync or UpdateAsync. Lookups by id and name return
 * only active users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Entity;
using Microsoft.AspNet.Identity;



namespace Data
{
    public class UserStore : IUserStore<User, int>, IDisposable, IUserPasswordStore<User, int>, IUserSecurityStampStore<User, int>, IUserEmailStore<User,int>
    {
        /// <summary>
        /// Created in the constructor and disposed in Dispose; every query and save in the store
        /// goes through it.
        /// </summary>
        MScheduleDBContext context;
        public UserStore()
        {
            this.context = new MScheduleDBContext();
        }

        public IQueryable<User> Users
        {
            get { return this.context.User; }
        }

        /// <summary>
        /// Stamps both the add and edit dates before adding the user, then saves at once.
        /// </summary>
        public Task CreateAsync(User user)
        {
            user.AddDate = DateTime.Now;
            user.LastEditDate = DateTime.Now;
            this.context.User.Add(user);
            return this.context.SaveChangesAsync();
        }

        public Task DeleteAsync(User user)
        {
            this.context.User.Remove(user);
            return this.context.SaveChangesAsync();
        }

        /// <summary>
        /// An inactive or unknown user yields null, the same result as a missing one.
        /// </summary>
        public Task<User> FindByIdAsync(int userId)
        {
            return this.context.User.Where(q => q.UserId == userId && q.IsActive == true).FirstOrDefaultAsync();
        }
        public User FindById(int userId)
        {
            return this.context.User.Where(q => q.UserId == userId && q.IsActive == true).FirstOrDefault();
        }

        /// <summary>
        /// Null or empty names throw instead of querying; otherwise only an active user with an
        /// exact name match is returned.
        /// </summary>
        public Task<User> FindByNameAsync(string userName)
        {
            if (String.IsNullOrEmpty(userName))
                throw new ArgumentException("Null or empty argument: userName");
            return this.context.User.Where(q => q.UserName == userName && q.IsActive==true).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Attaches the user as Modified, so all columns are overwritten with the object's current
        /// values.
        /// </summary>
        public Task UpdateAsync(User user)
        {
            user.LastEditDate = DateTime.Now;
            this.context.Entry(user).State = System.Data.Entity.EntityState.Modified;
            return this.context.SaveChangesAsync();
        }

        public void Dispose()
        {
            this.context.Dispose();
        }

        /// <summary>
        /// Reads from the object only; no database call is made.
        /// </summary>
        public Task<string> GetPasswordHashAsync(User user)
        {
            return Task.FromResult<string>(user.PasswordHash);
        }

        public Task<bool> HasPasswordAsync(User user)
        {
            return Task.FromResult<bool>(user.PasswordHash != null);
        }

        /// <summary>
        /// Changes only the in-memory object and returns a completed task.
        /// </summary>
        public Task SetPasswordHashAsync(User user, string passwordHash)
        {
            user.PasswordHash = passwordHash;
            return Task.FromResult<int>(0);
        }


        public Task<string> GetSecurityStampAsync(User user)
        {
            return Task.FromResult<string>(user.SecurityStamp);
        }

        public Task SetSecurityStampAsync(User user, string stamp)
        {
            user.SecurityStamp = stamp;
            return Task.FromResult<int>(0);
        }

        /// <summary>
        /// Unlike the lookups by id and name, this one does not filter on IsActive, so inactive
        /// users are returned too.
        /// </summary>
        public Task<User> FindByEmailAsync(string email)
        {
            if (String.IsNullOrEmpty(email))
                throw new ArgumentException("Null or empty argument: email");
            return this.context.User.Where(q => q.Email == email).FirstOrDefaultAsync();
        }

        public Task<string> GetEmailAsync(User user)
        {
            return Task.FromResult<string>(user.Email);
        }

        /// <summary>
        /// Email confirmation is stored as IsActive, so confirming an email also activates the user
        /// for the id and name lookups.
        /// </summary>
        public Task<bool> GetEmailConfirmedAsync(User user)
        {
            return Task.FromResult<bool>(user.IsActive);
        }

        public Task SetEmailAsync(User user, string email)
        {
            user.Email = email;
            return Task.FromResult<int>(0);
        }

        /// <summary>
        /// Setting confirmed to false deactivates the user, which hides them from FindByIdAsync and
        /// FindByNameAsync once saved.
        /// </summary>
        public Task SetEmailConfirmedAsync(User user, bool confirmed)
        {
            user.IsActive = confirmed;
            return Task.FromResult<int>(0);
        }
    }
}
