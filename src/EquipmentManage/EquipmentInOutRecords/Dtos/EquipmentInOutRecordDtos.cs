/*
 * In/out record DTOs: each record links one equipment by id with a direction flag, a time and a
 * remark; the list request can narrow to one equipment, and a batch input applies one direction,
 * time and remark to many equipment ids.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInOutRecords.Dtos;

public class EquipmentInOutRecordDto : EntityDto<Guid>
{
    public Guid EquipmentInfoId { get; set; }
    public bool IsOut { get; set; }
    public DateTime OperationTime { get; set; }
    public string Remark { get; set; }
}

public class CreateEquipmentInOutRecordDto
{
    public Guid EquipmentInfoId { get; set; }
    public bool IsOut { get; set; }
    public DateTime OperationTime { get; set; }
    public string Remark { get; set; }
}

public class UpdateEquipmentInOutRecordDto : CreateEquipmentInOutRecordDto
{
}

public class EquipmentInOutRecordGetListInput : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// Null lists the records of all equipment.
    /// </summary>
    public Guid? EquipmentInfoId { get; set; }
}

public class CreateInOutRecordsDto
{
    public Guid[] EquipmentInfoIds { get; set; }
    public bool IsOut { get; set; }
    public DateTime OperationTime { get; set; }
    public string Remark { get; set; }
}
