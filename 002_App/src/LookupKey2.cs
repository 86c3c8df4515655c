internal readonly record struct LookupKey2(long Offset, ShadowStoreRecord Record, string FileName, string DevicePath);
