using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


internal static class ExceptionFormatter {
    /// <summary>
    /// Text for logs and error boxes: each exception in the chain, aggregates flattened, with its
    /// type, message and stack trace.
    /// </summary>
    internal static string Format(Exception ex) =>
        string.Join(Environment.NewLine, GetInnerExceptions(ex).Select(e => $"{e.GetType().Name}: {e.Message}{Environment.NewLine}{e.StackTrace}"));

    private static IEnumerable<Exception> GetInnerExceptions(Exception ex) {
        while (ex != null) {
            var aex = ex as AggregateException;

            if (aex != null) {
                foreach (var ex2 in aex.InnerExceptions.SelectMany(GetInnerExceptions))
                {
                    yield return ex2;
                }

                // Stop here, because following the aggregate's InnerException would repeat its
                // first inner exception.
                yield break;
            }

            // Reflection wrappers are dropped, but their inner exception is still followed.
            if (!(ex is System.Reflection.TargetInvocationException)) {
                yield return ex;
            }

            ex = ex.InnerException;
        }
    }
}
