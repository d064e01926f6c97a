/*
 * Publishes equipment test records as HTTP endpoints, with each action a one-line pass-through to
 * the injected IEquipmentTestRecordAppService. Since the controller implements that interface
 * itself, any change to the service contract has to be mirrored here before the code compiles.
 */
using Microsoft.AspNetCore.Mvc;
using Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentTestRecords.Dtos;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentTestRecords
{
    /// <summary>
    /// Collection actions use this path directly, and per-record actions add the record's Guid as
    /// {id}.
    /// </summary>
    [Route("/api/ics/equipment-management/equipment-manage/equipment-test-record")]
    [RemoteService(true, Name = "EquipmentManagementEquipmentTestRecord")]
    public class EquipmentTestRecordController : EquipmentManagementController, IEquipmentTestRecordAppService
    {
        private readonly IEquipmentTestRecordAppService _service;

        public EquipmentTestRecordController(IEquipmentTestRecordAppService service)
        {
            _service = service;
        }

        /// <summary>
        /// Because literal segments outrank parameters in ASP.NET Core routing, GET .../list
        /// reaches this action even though GetAsync also accepts a single segment.
        /// </summary>
        [HttpGet]
        [Route("list")]
        public virtual Task<ListResultDto<EquipmentTestRecordDto>> GetAllListAsync()
        {
            return _service.GetAllListAsync();
        }

        [HttpPost]
        [Route("")]
        public virtual Task<EquipmentTestRecordDto> CreateAsync(CreateEquipmentTestRecordDto input)
        {
            return _service.CreateAsync(input);
        }

        [HttpPut]
        [Route("{id}")]
        public virtual Task<EquipmentTestRecordDto> UpdateAsync(Guid id, UpdateEquipmentTestRecordDto input)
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
        public virtual Task<EquipmentTestRecordDto> GetAsync(Guid id)
        {
            // No await here, so a faulted task from the service is handed to the caller unchanged.
            return _service.GetAsync(id);
        }

        [HttpGet]
        [Route("")]
        public virtual Task<PagedResultDto<EquipmentTestRecordDto>> GetListAsync(EquipmentTestRecordGetListInput input)
        {
            return _service.GetListAsync(input);
        }
    }
}
