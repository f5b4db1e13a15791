/*
 * Wraps one EmployeeDetailRequestData under the "employee" key; with no parameterless constructor,
 * the employee is given at creation.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class EmployeeUpdateRequestData
    {
        [JsonProperty("employee")]
        public EmployeeDetailRequestData Employee { get; set; }

        public EmployeeUpdateRequestData(EmployeeDetailRequestData employee)
        {
            Employee = employee;
        }
    }
}
