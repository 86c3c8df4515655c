using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


internal static class ExceptionFlattener {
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
