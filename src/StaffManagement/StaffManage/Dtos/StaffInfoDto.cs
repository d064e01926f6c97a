/*
 * Staff read model with id and name, returned by the equipment staff list.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.StaffManagement.StaffManage.Dtos;

public class StaffInfoDto : EntityDto<Guid>
{
    public string Name { get; set; }
}
