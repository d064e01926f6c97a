/*
 * Exposes equipment in/out records over HTTP. Each action passes its arguments to the injected
 * IEquipmentInOutRecordAppService and returns that service's task as is, so the controller keeps
 * no state or logic of its own. Implementing the same interface means the compiler flags any
 * action that drifts from the service contract.
 */
using Microsoft.AspNetCore.Mvc;
using Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInOutRecords.Dtos;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInOutRecords
{
    /// <summary>
    /// Every action's route is relative to this base path; the empty and {id} templates below
    /// attach directly to it.
    /// </summary>
    [Route("/api/ics/equipment-management/equipment-manage/equipment-in-out-record")]
    [RemoteService(true, Name = "EquipmentManagementEquipmentInOutRecord")]
    public class EquipmentInOutRecordController : EquipmentManagementController, IEquipmentInOutRecordAppService
    {
        private readonly IEquipmentInOutRecordAppService _service;

        public EquipmentInOutRecordController(IEquipmentInOutRecordAppService service)
        {
            _service = service;
        }

        /// <summary>
        /// ASP.NET Core routing ranks the literal "list" segment above the {id} parameter, so GET
        /// .../list reaches this action and not GetAsync.
        /// </summary>
        [HttpGet]
        [Route("list")]
        public virtual Task<ListResultDto<EquipmentInOutRecordDto>> GetAllListAsync()
        {
            return _service.GetAllListAsync();
        }

        /// <summary>
        /// This differs from CreateAsync below: it posts to .../in-out-records and returns no body,
        /// while CreateAsync posts to the base path and returns the created record.
        /// </summary>
        [HttpPost]
        [Route("in-out-records")]
        public virtual Task CreateInOutRecords(CreateInOutRecordsDto createInOutRecordsDto)
        {
            return _service.CreateInOutRecords(createInOutRecordsDto);
        }

        [HttpPost]
        [Route("")]
        public virtual Task<EquipmentInOutRecordDto> CreateAsync(CreateEquipmentInOutRecordDto input)
        {
            return _service.CreateAsync(input);
        }

        [HttpPut]
        [Route("{id}")]
        public virtual Task<EquipmentInOutRecordDto> UpdateAsync(Guid id, UpdateEquipmentInOutRecordDto input)
        {
            return _service.UpdateAsync(id, input);
        }

        [HttpDelete]
        [Route("{id}")]
        public virtual Task DeleteAsync(Guid id)
        {
            return _service.DeleteAsync(id);
        }

        [HttpGet]
        [Route("{id}")]
        public virtual Task<EquipmentInOutRecordDto> GetAsync(Guid id)
        {
            return _service.GetAsync(id);
        }

        [HttpGet]
        [Route("")]
        public virtual Task<PagedResultDto<EquipmentInOutRecordDto>> GetListAsync(EquipmentInOutRecordGetListInput input)
        {
            return _service.GetListAsync(input);
        }
    }
}
