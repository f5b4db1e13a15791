using System;
using System.Threading.Tasks;
using Refit;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.Property;

namespace LanlaRia.Core.Rest.Interfaces
{
    /// <summary>
    /// Every method here takes the token as the raw Authorization header value; the caller must
    /// supply any scheme prefix it needs.
    /// </summary>
    [Headers("Content-Type: application/json; charset=utf-8")]
    public interface ITaskAPI
    {
        /// <summary>
        /// Update status of the task
        /// </summary>
        /// <returns>The task status.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="data">Data.</param>
        [Post("/api/task/updateTaskStatus")]
        Task<DefaultResponseData<UpdateTaskStatusResponseData>> UpdateTaskStatus([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] UpdateTaskStatusRequestData data);

        /// <summary>
        /// Gets the tasks for provider status.
        /// </summary>
        /// <returns>The tasks for provider status.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="data">Data.</param>
        [Post("/api/task/getTasksForStatus")]
        Task<DefaultResponseData<GetTasksResponseData>> GetTasksForStatus([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] GetTasksForStatusRequestData data);

        /// <summary>
        /// Saves the task (when pro is public and when pro invites)
        /// </summary>
        /// <returns>The task for pro.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="data">Data.</param>
        [Post("/api/task/saveTaskForPro")]
        Task<DefaultResponseData<ElsaRiaTask>> SaveTaskForPro([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] ElsaRiaTask data);

        /// <summary>
        /// Saves the task (when consumer chooses a pro)
        /// </summary>
        /// <returns>The task for consumer.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="data">Data.</param>
		[Post("/api/task/saveTaskForConsumer")]
		Task<DefaultResponseData<ElsaRiaTask>> SaveTaskForConsumer([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] ElsaRiaTask data);

        /// <summary>
        /// Gets the in progress tasks for customer.
        /// </summary>
        /// <returns>The in progress tasks for customer.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="data">Data.</param>
        [Post("/api/task/getInProgressTasksForCustomer")]
        Task<DefaultResponseData<GetTasksResponseData>> GetInProgressTasksForCustomer([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] GetTasksForCustomerRequestData data);

        /// <summary>
        /// Gets the completed tasks for customer.
        /// </summary>
        /// <returns>The completed tasks for customer.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="data">Data.</param>
        [Post("/api/task/getCompletedTasksForCustomer")]
        Task<DefaultResponseData<GetTasksResponseData>> GetCompletedTasksForCustomer([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] GetTasksForCustomerRequestData data);

        /// <summary>
        /// Gets the all tasks for customer.
        /// </summary>
        /// <returns>The all tasks for customer.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="data">Data.</param>
        [Post("/api/task/getAllTasksForCustomer")]
        Task<DefaultResponseData<GetTasksResponseData>> GetAllTasksForCustomer([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] GetTasksForCustomerRequestData data);

        /// <summary>
        /// Gets the task filters.
        /// </summary>
        /// <returns>The task filters.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="propertyId">Property identifier.</param>
        [Get("/api/task/getTaskFilters/{propertyId}")]
        Task<DefaultResponseData<GetTaskFilterResponseData>> GetTaskFilters([Header("Authorization")] string authToken, string propertyId);

        /// <summary>
        /// Hires the pro.
        /// </summary>
        /// <returns>The pro.</returns>
        /// <param name="authToken">Authentication token.</param>
        /// <param name="data">Data.</param>
        [Post("/api/task/hireProToTask")]
        Task<DefaultResponseData<ElsaRiaTask>> HirePro([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] ElsaRiaTaskWrapper data);
    }
}
