// A map scene: every map of the map sheet is built by this one builder.
static class MapScene
{
    public static void Build()
    {
    }
}
