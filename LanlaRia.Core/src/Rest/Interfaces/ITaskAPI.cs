/*
 * Declares the task endpoints as a Refit interface: status updates, status-filtered lists,
 * role-specific saves, customer task lists, filters and hiring a pro. Every call sends the
 * X-Auth-Token header, and arguments marked [Body] are serialized as the request body.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.Tasks;
using Refit;

namespace LanlaRia.Core.Rest.Interfaces
{
	[Headers("User-Agent: :request:")]
	public interface ITaskAPI
	{
		[Post("/v1/task/status/update")]
		Task<DefaultResponseData<UpdateTaskStatusResponseData>> UpdateTaskStatus([Header("X-Auth-Token")] string authToken, [Body]UpdateTaskStatusRequestData data);

		[Post("/v1/pro/task/status/list")]
		Task<DefaultResponseData<GetTasksResponseData>> GetTasksForStatus([Header("X-Auth-Token")] string authToken, [Body]GetTasksForStatusRequestData data);

		/// <summary>
		/// The pro and consumer saves post the same ElsaRiaTask body to different routes, so the
		/// caller must choose the route that matches the signed-in role.
		/// </summary>
		[Put("/v1/task/media/saveProTaskWithMedia")]
		Task<DefaultResponseData<ElsaRiaTask>> SaveTaskForPro([Header("X-Auth-Token")] string authToken, [Body]ElsaRiaTask data);

		[Put("/v1/task/media/saveConsumerTaskWithMedia")]
		Task<DefaultResponseData<ElsaRiaTask>> SaveTaskForConsumer([Header("X-Auth-Token")] string authToken, [Body]ElsaRiaTask data);

		/// <summary>
		/// The in-progress, completed and all lists post the same GetTasksForCustomerRequestData
		/// and differ only in the last route segment, so changing which list is fetched means
		/// calling another method, not building another body.
		/// </summary>
		[Post("/v1/task/list/forconsumerandassignedpro/inprogress")]
		Task<DefaultResponseData<GetTasksResponseData>> GetInProgressTasksForCustomer([Header("X-Auth-Token")] string authToken, [Body]GetTasksForCustomerRequestData data);

		[Post("/v1/task/list/forconsumerandassignedpro/completed")]
		Task<DefaultResponseData<GetTasksResponseData>> GetCompletedTasksForCustomer([Header("X-Auth-Token")] string authToken, [Body]GetTasksForCustomerRequestData data);

		[Post("/v1/task/list/forconsumerandassignedpro/all")]
		Task<DefaultResponseData<GetTasksResponseData>> GetAllTasksForCustomer([Header("X-Auth-Token")] string authToken, [Body]GetTasksForCustomerRequestData data);

		/// <summary>
		/// propertyId fills the route placeholder.
		/// </summary>
		[Get("/v1/task/filter/{propertyId}")]
		Task<DefaultResponseData<GetTaskFilterResponseData>> GetTaskFilters([Header("X-Auth-Token")] string authToken, string propertyId);

		/// <summary>
		/// Takes the task inside an ElsaRiaTaskWrapper but returns the bare ElsaRiaTask.
		/// </summary>
		[Post("/v1/task/hirePro")]
		Task<DefaultResponseData<ElsaRiaTask>> HirePro([Header("X-Auth-Token")] string authToken, [Body]ElsaRiaTaskWrapper data);
	}
}
