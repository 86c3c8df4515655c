[System.Serializable()]
internal abstract class PathInfoBase : System.IO.FileSystemInfo {
    protected PathInfoBase(string path) {
        if ((path == null)) {
            throw new System.ArgumentNullException(((string)(ResourceStrings.tds(114869610))));
        }
        this.OriginalPath = path;
        this.FullPath = System.IO.Path.GetFullPath(path);
    }
    protected abstract ProcessorBase CreateHandle();
    public override string Name {
        get {
            return System.IO.Path.GetFileName(this.FullName);
        }
    }
    public override bool Exists {
        get {
            return System.IO.File.Exists(this.FullName);
        }
    }
    public override string ToString() {
        return this.FullName;
    }
    public override void Delete() {
        System.IO.File.Delete(this.FullName);
    }
}
