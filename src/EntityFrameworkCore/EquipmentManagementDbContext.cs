using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.EquipmentManagement.EntityFrameworkCore;

// Maps each aggregate root of this assembly to a table of its class name, StaffInfo (read only) among them.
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
