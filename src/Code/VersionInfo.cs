/*
 * Plain data classes for release notes: general text plus releases, each with a version and items
 * that each hold a type and a value.
 */
using System.Collections.Generic;

namespace WelbeTix.Code;

public class VersionInfo
{
    public string General { get; set; }
    public List<Release> Releases { get; set; }
}

public class Release
{
    public string Version { get; set; }
    public List<ReleaseItem> ReleaseItems { get; set; }
}

public class ReleaseItem
{
    public string Type { get; set; }
    public string Value { get; set; }
}
