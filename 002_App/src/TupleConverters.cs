public static class TupleConverters {
}
