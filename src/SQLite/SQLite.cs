/*
 * Declares flag and result enums used by the SQLite wrapper.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq.Expressions;
using SQLitePCL;

namespace SQLite
{
    [Flags]
    public enum CreateFlags
    {
        None = 0,
        ImplicitPK = 1,
        ImplicitIndex = 2,
        /// <summary>
        /// AllImplicit is the bitwise union of ImplicitPK (1) and ImplicitIndex (2).
        /// </summary>
        AllImplicit = 3,
        AutoIncPK = 4,
        FullTextSearch3 = 0x100,
        FullTextSearch4 = 0x200
    }

    public enum CreateTableResult
    {
        Created,
        Migrated
    }

    public enum NotifyTableChangedAction
    {
        Insert,
        Update,
        Delete
    }

    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadOnly = 1,
        ReadWrite = 2,
        Create = 4,
        NoMutex = 0x8000,
        FullMutex = 0x10000,
        SharedCache = 0x20000,
        PrivateCache = 0x40000,
        ProtectionComplete = 0x00100000,
        ProtectionCompleteUnlessOpen = 0x00200000,
        /// <summary>
        /// This value equals 0x00100000 | 0x00200000, so a HasFlag test for either of those two
        /// protection flags also matches it.
        /// </summary>
        ProtectionCompleteUntilFirstUserAuthentication = 0x00300000,
        ProtectionNone = 0x00400000
    }
}
