/*
 * Lookup entity naming a user type; its user collection starts empty rather than null.
 */
using System.Collections.Generic;

namespace Data
{
    public class UserType
    {
        public UserType() {
            this.User = new HashSet<User>();
        }
        public int UserTypeId { get; set; }
        public string UserTypeName { get; set; }

        public virtual ICollection<User> User { get; set; }
    }
}
