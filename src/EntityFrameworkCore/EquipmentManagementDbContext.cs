using System.Linq;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.EquipmentManagement.EntityFrameworkCore;

// Maps every aggregate root of this assembly to a table of its class name; StaffInfo is written by the staff
// module in the shared database and only read here.
public class EquipmentManagementDbContext : DbContext
{
    public EquipmentManagementDbContext(DbContextOptions<EquipmentManagementDbContext> options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        foreach (var type in GetType().Assembly.GetTypes().Where(t => t.BaseType?.IsGenericType == true
                     && t.BaseType.GetGenericTypeDefinition() == typeof(AggregateRoot<>)))
        {
            modelBuilder.Entity(type);
        }
    }
}
