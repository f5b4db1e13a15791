// Stand-in for MvvmValidation (not served here): rules kept per target and really checked, written from the callers in TalbeTo.Core/CyveVia.Core.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MvvmValidation
{
    /// <summary>
    /// Keeps rules per target (a property name) and checks them in the order added. Once a target has failed,
    /// its later rules are skipped in the same run, so a format rule never sees a value the required rule refused.
    /// </summary>
    public class ValidationHelper
    {
        private readonly List<KeyValuePair<string, Func<RuleResult>>> _rules = new List<KeyValuePair<string, Func<RuleResult>>>();

        public void AddRequiredRule(Expression<Func<object>> propertyExpression, string errorMessage)
        {
            var getValue = propertyExpression.Compile();
            AddRule(GetTargetName(propertyExpression), () =>
            {
                var value = getValue();
                var isValid = value is string text ? !string.IsNullOrWhiteSpace(text) : value != null;
                return RuleResult.Assert(isValid, errorMessage);
            });
        }

        public void AddRule(object target, Func<RuleResult> validateDelegate)
        {
            _rules.Add(new KeyValuePair<string, Func<RuleResult>>(target?.ToString(), validateDelegate));
        }

        public ValidationResult Validate(Expression<Func<object>> targetExpression)
        {
            return Run(GetTargetName(targetExpression));
        }

        public ValidationResult ValidateAll()
        {
            return Run(null);
        }

        private ValidationResult Run(string onlyTarget)
        {
            var errors = new ValidationErrorCollection();
            var failedTargets = new HashSet<string>();
            foreach (var rule in _rules)
            {
                if ((onlyTarget != null && rule.Key != onlyTarget) || failedTargets.Contains(rule.Key))
                {
                    continue;
                }

                var result = rule.Value();
                if (!result.IsValid)
                {
                    failedTargets.Add(rule.Key);
                    errors.Add(new ValidationError(result.ErrorText, rule.Key));
                }
            }

            return new ValidationResult(errors);
        }

        private static string GetTargetName(Expression<Func<object>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }

    public class RuleResult
    {
        private RuleResult(bool isValid, string errorText)
        {
            IsValid = isValid;
            ErrorText = errorText;
        }

        public bool IsValid { get; }

        public string ErrorText { get; }

        public static RuleResult Assert(bool condition, string errorMessage)
        {
            return new RuleResult(condition, condition ? null : errorMessage);
        }
    }

    public class ValidationResult
    {
        public ValidationResult(ValidationErrorCollection errorList)
        {
            ErrorList = errorList;
        }

        public bool IsValid => ErrorList.Count == 0;

        public ValidationErrorCollection ErrorList { get; }
    }

    public class ValidationErrorCollection : List<ValidationError>
    {
    }

    public class ValidationError
    {
        public ValidationError(string errorText, object target)
        {
            ErrorText = errorText;
            Target = target;
        }

        public string ErrorText { get; }

        public object Target { get; }

        public static implicit operator string(ValidationError error)
        {
            return error?.ErrorText;
        }

        public override string ToString()
        {
            return ErrorText;
        }
    }
}
