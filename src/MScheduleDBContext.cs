/*
 * Subclass of the generated context that the repositories create; it adds only a parameterless
 * constructor.
 */
namespace Data
{
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class MScheduleDBContext : MSCHEDULEEntities
    {
        public MScheduleDBContext()
        {
        }
    }
}
