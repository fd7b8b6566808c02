/*
 * Enumerations of claim kinds, finalize options, import object kinds, mail priorities, process
 * states and source applications, each member given an explicit integer value.
 */
using CECommon;
using CECommon.Structures;

namespace RenroRex {

/// <summary>
/// Values are grouped by prefix into ranges: Val from 1 to 9, Zs from 11 to 17, Dr from 21 to 23,
/// and the rest from 30; AllActions alone is negative.
/// </summary>
public enum SCClaimTypesGeneral {
  AllActions = -1,
  ValAllActions = 1,
  ValBatchRemoval = 3,
  ValAdminButtons = 6,
  ValTraining = 7,
  ValCustom1 = 8,
  ValCustom2 = 9,
  ZsAllActions = 11,
  ZsAdminButtons = 15,
  ZsTraining = 16,
  ZsBWListing = 17,
  DrAllActions = 21,
  DrAdminButtons = 22,
  DrBatchEditing = 23,
  ApiImport = 30,
  ApiQuery = 31,
  DownloadResult = 32,
  ViewAllUsers = 33
}

public enum SCFinalizeLogic {
  None = 0,
  DeleteAlways = 1,
  DeleteSuccessOnly = 2,
  MoveToMailFolder = 3,
  PermDeleteAlways = 4,
  PermDeleteSuccessOnly = 5
}

public enum SCImportObjectTypes {
  File = 0,
  Folder = 1,
  FileGroup = 2,
  FileGroupXml = 3,
  FileGroupScript = 4,
  FileGroupApi = 5,
  Ews = 6,
  Pst = 7,
  FileMsg = 8
}

public enum SCMailPriority {
  Normal = 0,
  Low = 1,
  High = 2
}

/// <summary>
/// Undefined is -1, below every other state, and the values jump from 9 to 13, so a state's value
/// cannot be found by counting members.
/// </summary>
public enum SCProcessStates {
  Undefined = -1,
  Ready = 0,
  Suspended = 1,
  Completed = 2,
  Rejected = 3,
  Reserved = 4,
  Error = 5,
  Missing = 6,
  Processing = 7,
  Outdated = 8,
  DeletionPending = 9,
  ReprocessPending = 13,
  SendToErrorPending = 14
}

public enum SourceApplications {
  Other = 0,
  ExtractionActivity = 1,
  ValidationActivity = 2,
  ClassificationActivity = 3,
  SortActivity = 4,
  ActivityConditions = 5,
  ValidationModule = 6,
  ZoneSelectionActivity = 7,
  ZoneSelectionModule = 8,
  FlowConditions = 9,
  DocumentReviewActivity = 10,
  DocumentReviewModule = 11,
  SelectionListLocator = 12
}

}
