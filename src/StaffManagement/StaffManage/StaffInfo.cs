/*
 * Staff aggregate holding only a name, read by the equipment lookups.
 */
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.StaffManagement.StaffManage;

public class StaffInfo : AggregateRoot<Guid>
{
    public string Name { get; set; }
}
