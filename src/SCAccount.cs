/*
 * Read-only view of an IAccount: every property reads straight through the internal Account field,
 * so that field has to be assigned before any property is read.
 */
using CECommon;
using CECommon.Interfaces;
using System;
using System.IO.Compression;

namespace RenroRex
{
  /// <summary>
  /// #Extension: A FORMER User
  /// *NotSupported: Silverlight
  /// </summary>
  public class SCAccount
  {
    internal IAccount Account;

    public string Name { get => Account.Name; }

    public Guid Id { get => Account.Id; }

    public string Description { get => Account.Description; }

    public string HostName { get => Account.HostName; }

    public SCAccount()
    {

    }
  }
}
