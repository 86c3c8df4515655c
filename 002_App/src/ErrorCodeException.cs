[System.Serializable()]
internal sealed partial class ErrorCodeException : System.Exception {
    private ErrorCode errorCode;
    internal ErrorCodeException(ErrorCode code, string message) : 
            base(message) {
        this.aiho(code);
        this.HResult = ((int)(code));
    }
}
