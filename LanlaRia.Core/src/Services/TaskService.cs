using System;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Services
{
    /// <summary>
    /// Like InvoiceService: the listing calls return the response whatever its status; the calls
    /// that change a task throw on any non-OK status.
    /// </summary>
    public class TaskService : ITaskService
    {
        private readonly ITaskAPI taskAPI;
        private readonly IAuthenticationService _authenticationService;

        public TaskService(IAuthenticationService authenticationService)
        {
            taskAPI = ApiClient.Instance.TaskApi();
            _authenticationService = authenticationService;
        }

        public async Task<DefaultResponseData<UpdateTaskStatusResponseData>> UpdateTaskStatus(UpdateTaskStatusRequestData data)
        {
            return ApiUtils.CheckStatus(await taskAPI.UpdateTaskStatus(_authenticationService.GetAuthToken(), data));
        }

        public async Task<DefaultResponseData<GetTasksResponseData>> GetTasksForStatus(GetTasksForStatusRequestData data)
        {
            return await taskAPI.GetTasksForStatus(_authenticationService.GetAuthToken(), data);
        }

        public async Task<DefaultResponseData<ElsaRiaTask>> SaveTaskForPro(ElsaRiaTask data)
        {
            return ApiUtils.CheckStatus(await taskAPI.SaveTaskForPro(_authenticationService.GetAuthToken(), data));
        }

        public async Task<DefaultResponseData<ElsaRiaTask>> SaveTaskForConsumer(ElsaRiaTask data)
        {
            return ApiUtils.CheckStatus(await taskAPI.SaveTaskForConsumer(_authenticationService.GetAuthToken(), data));
        }

        public async Task<DefaultResponseData<GetTasksResponseData>> GetInProgressTasksForCustomer(GetTasksForCustomerRequestData data)
        {
            return await taskAPI.GetInProgressTasksForCustomer(_authenticationService.GetAuthToken(), data);
        }

        public async Task<DefaultResponseData<GetTasksResponseData>> GetCompletedTasksForCustomer(GetTasksForCustomerRequestData data)
        {
            return await taskAPI.GetCompletedTasksForCustomer(_authenticationService.GetAuthToken(), data);
        }

        public async Task<DefaultResponseData<GetTasksResponseData>> GetAllTasksForCustomer(GetTasksForCustomerRequestData data)
        {
            return await taskAPI.GetAllTasksForCustomer(_authenticationService.GetAuthToken(), data);
        }

        /// <summary>
        /// The task API has no call that returns one task by id: the task is looked up among the
        /// signed-in pro's tasks (a list without a status holds every status). Not found: no message.
        /// Its caller waits for it on the UI thread (TaskEditViewModel.InitFromBundle), so it does not go on there.
        /// </summary>
        public async Task<DefaultResponseData<ElsaRiaTask>> GetTaskForId(string taskId)
        {
            var tasks = await taskAPI.GetTasksForStatus(_authenticationService.GetAuthToken(),
                new GetTasksForStatusRequestData { PagingInfo = new PagingInfo() }).ConfigureAwait(false);
            return new DefaultResponseData<ElsaRiaTask> { Status = tasks.Status, Message = tasks.Message?.Tasks?.Find(t => t.TaskId == taskId) };
        }

        public async Task<DefaultResponseData<GetTaskFilterResponseData>> GetTaskFilters(string propertyId)
        {
            return await taskAPI.GetTaskFilters(_authenticationService.GetAuthToken(), propertyId);
        }

        public async Task<DefaultResponseData<ElsaRiaTask>> HirePro(ElsaRiaTaskWrapper data)
        {
            return ApiUtils.CheckStatus(await taskAPI.HirePro(_authenticationService.GetAuthToken(), data));
        }
    }
}
