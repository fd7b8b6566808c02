/*
 * Wraps an internal validation rule, exposing its name, id, description and type, and runs it
 * against wrapped document, field and process objects.
 */
using System;
using System.Threading;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;

namespace RenroRex {

public enum ValidationRuleTypes {
  Regex = 0,
  List = 1,
  Lookup = 2,
  Simple = 3,
  Date = 4,
  Function = 5,
  Script = 6
}

public class SCValidationRule
{
  internal IValidationRule ValidationRule;
  public string Name { get { return this.ValidationRule.Name; } }
  public Guid Id { get { return this.ValidationRule.Id; } }
  public string Description { get { return this.ValidationRule.Description; } }
  public ValidationRuleTypes ValidationRuleType { get { return this.ValidationRule.ValidationRuleType; } }

  /// <summary>
  /// Passes the inner objects of doc, field and batch, plus 0, a Progress with no handler so
  /// reports go nowhere, and a token that never cancels; a null argument throws before the rule
  /// runs.
  /// </summary>
  public IValidationRuleResult Execute(SCDocument doc, SCExtractionResult field, SCProcess batch) {
    return this.ValidationRule.Execute(doc.Document, field.ExtractionResult, 0, new Progress<ProgressMessage>(), new CancellationToken(), SrcApplications.Other, batch.DocProcess, null);
  }

}

}
