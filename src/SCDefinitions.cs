/*
 * Enumerations naming locator, dictionary/database, lookup connection and formatter kinds, each
 * member given an explicit integer value so the numbers stay fixed wherever they are stored or
 * compared.
 */
using CECommon;
using CECommon.Structures;

namespace RenroRex {

public enum LocatorTypes {
  BarcodeLocator = 0,
  FormatLocator = 1,
  TableLocator = 2,
  ZoneLocator = 3,
  DatabaseLocator = 4,
  ScriptLocator = 5,
  ComboLocator = 6,
  AmountLocator = 7,
  TrainableLocator = 8,
  FunctionFileLocator = 9,
  Classifier = 10,
  Nlp = 11,
  PersonLocator = 12,
  MailHeader = 13,
  SignatureLocator = 15,
  SelectionList = 16,
  SelectionListModel = 17,
  OnnxClassifier = 18,
  List = 19,
  Oriented = 20,
  LineItem = 21,
  Barcode2D = 22,
  Generic = 23,
  Invoice = 24,
  ClassificationCaseInsensitive = 25,
  Fingerprint = 26,
  UnsupervisedFingerprint = 27,
  // The short names that SCLocator uses for the members above.
  Table = TableLocator,
  /// <summary>
  /// Table and each short name below share a value with a long member, so Enum.ToString on such a
  /// value may return either name while Enum.Parse accepts both; for example, Zone and ZoneLocator
  /// are both 3.
  /// </summary>
  Zone = ZoneLocator,
  Database = DatabaseLocator,
  Trainable = TrainableLocator,
  FunctionFile = FunctionFileLocator,
  Classification = Classifier
}

public enum DatabaseTypes {
  Dictionary = 0,
  LocalDatabase = 1,
  RelationalDatabase = 2
}

public enum LookupDatabaseTypes {
  Odbc = 0,
  SqlServer = 1,
  Oracle = 2,
  File = 3
}

public enum FormatterTypes {
  Simple = 0,
  Date = 1,
  Script = 2
}

}
