/*
 * Models a task as sent and received as JSON, with ids, text, status, audit fields and nested
 * related data. The three timestamps go through ElsaRiaDateTimeConverter and are nullable, so a
 * missing key leaves null. ToString builds a multi-line text summary that reaches into RelatedInfo
 * for the quote count.
 */
using System;

namespace LanlaRia.Core.Models.Tasks
{
    using LanlaRia.Core.Utils;
    using Newtonsoft.Json;

    public class ElsaRiaTask
    {
        [JsonProperty(PropertyName = "taskId")]
        public string TaskId { get; set; }

        [JsonProperty(PropertyName = "propertyId")]
        public string PropertyId { get; set; }

        [JsonProperty(PropertyName = "proId")]
        public string ProId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "categoryId")]
        public string CategoryId { get; set; }

        /// <summary>
        /// Starts non-null so ToString can read RelatedInfo.QuotesTotal on a new instance or on one
        /// read from JSON without this key. A JSON null here would replace it with null.
        /// </summary>
        [JsonProperty(PropertyName = "relatedInfo")]
        public TaskRelatedData RelatedInfo { get; set; } = new TaskRelatedData();

        [JsonProperty(PropertyName = "assignedUserId")]
        public string AssignedUserId { get; set; }

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "quoteRequested")]
        [JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        public DateTime? QuoteRequested { get; set; }

        [JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "created")]
        public DateTime? Created { get; set; }

        [JsonProperty(PropertyName = "createdBy")]
        public string CreatedBy { get; set; }

        [JsonProperty(PropertyName = "lastUpdated")]
        [JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        public DateTime? LastUpdated { get; set; }

        [JsonProperty(PropertyName = "lastUpdatedBy")]
        public string LastUpdatedBy { get; set; }

        [JsonProperty(PropertyName = "taskType")]
        public string TaskType { get; set; }

        /// <summary>
        /// Read from the top-level "ownerName"; RelatedInfo has its own, separately mapped
        /// "ownerName".
        /// </summary>
        [JsonProperty(PropertyName = "ownerName")]
        public string OwnerName { get; set; }

        [JsonProperty(PropertyName = "suggestedTaskId")]
        public string SuggestedTaskId { get; set; }

        public override string ToString()
        {
            // Each entry ends with a comma and a newline, the last one included, and null values
            // print as empty text. For example, TaskId "t1", a null SuggestedTaskId and
            // QuotesTotal 3 give "TaskId = t1,\nSuggestedTaskId = ,\n", and then "QuotesTotal =
            // 3,\n" as the fifth entry.
            return string.Format("TaskId = {0},\n" +
                                 "SuggestedTaskId = {1},\n" +
                                 "Status = {2},\n" +
                                 "AssignedUserId = {3},\n" +
                                 "QuotesTotal = {4},\n" +
                                 "PropertyId = {5},\n" +
                                 "ProId = {6},\n" +
                                 "CategoryId = {7},\n" +
                                 "Name = {8},\n" +
                                 "TaskType = {9},\n",
                TaskId, SuggestedTaskId, Status, AssignedUserId, RelatedInfo.QuotesTotal, PropertyId, ProId, CategoryId, Name, TaskType);
        }
    }
}
