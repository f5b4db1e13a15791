using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.Tasks;

namespace LanlaRia.Core.Services.Interfaces
{
    /// <summary>
    /// Contract for creating, reading and advancing tasks for both pros and consumers.
    /// SaveTaskForPro and SaveTaskForConsumer are separate entry points for the same task type, so
    /// callers must pick the one matching the signed-in profile.
    /// </summary>
    public interface ITaskService
    {
        /// <summary>
        /// Updates the status of the task with the given criteria to Complete.
        /// </summary>
        /// <returns>The task status.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<UpdateTaskStatusResponseData>> UpdateTaskStatus(UpdateTaskStatusRequestData data);

        /// <summary>
        /// Gets tasks for the user, filtered by their status
        /// </summary>
        /// <returns>The tasks for status.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<GetTasksResponseData>> GetTasksForStatus(GetTasksForStatusRequestData data);

        /// <summary>
        /// Creates a task for a pro.
        /// </summary>
        /// <returns>The task for pro.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<ElsaRiaTask>> SaveTaskForPro(ElsaRiaTask data);

        /// <summary>
        /// Creates or updates a task for a consumer.
        /// </summary>
        /// <returns>The task for consumer.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<ElsaRiaTask>> SaveTaskForConsumer(ElsaRiaTask data);

        /// <summary>
        /// Gets the in progress tasks for a consumer.
        /// </summary>
        /// <returns>The in progress tasks for customer.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<GetTasksResponseData>> GetInProgressTasksForCustomer(GetTasksForCustomerRequestData data);

        /// <summary>
        /// Gets the completed tasks for the customer.
        /// </summary>
        /// <returns>The completed tasks for customer.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<GetTasksResponseData>> GetCompletedTasksForCustomer(GetTasksForCustomerRequestData data);

        /// <summary>
        /// Gets all tasks for the customer.
        /// </summary>
        /// <returns>The all tasks for customer.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<GetTasksResponseData>> GetAllTasksForCustomer(GetTasksForCustomerRequestData data);

        /// <summary>
        /// Gets the task for identifier.
        /// </summary>
        /// <returns>The task for identifier.</returns>
        /// <param name="taskId">Task identifier.</param>
        Task<DefaultResponseData<ElsaRiaTask>> GetTaskForId(string taskId);

        /// <summary>
        /// Retrieves the task filters for the given property
        /// </summary>
        /// <returns>The task filters.</returns>
        /// <param name="propertyId">Property identifier.</param>
        Task<DefaultResponseData<GetTaskFilterResponseData>> GetTaskFilters(string propertyId);

        /// <summary>
        /// Hires the pro by filling in the task and linking it to the given quote.
        /// </summary>
        /// <returns>The pro.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<ElsaRiaTask>> HirePro(ElsaRiaTaskWrapper data);
    }
}
