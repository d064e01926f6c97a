/*
 * Equipment source DTOs holding a name and a free-text remark; the update input reuses the create
 * input, and the list request adds a name filter.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentSources.Dtos;

public class EquipmentSourceDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public string Remark { get; set; }
}

public class CreateEquipmentSourceDto
{
    public string Name { get; set; }
    public string Remark { get; set; }
}

public class UpdateEquipmentSourceDto : CreateEquipmentSourceDto
{
}

public class EquipmentSourceGetListInput : PagedAndSortedResultRequestDto
{
    public string Filter { get; set; }
}
