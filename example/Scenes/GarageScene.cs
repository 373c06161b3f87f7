// The Garage scene.
static class GarageScene
{
    public static void Build()
    {
    }
}
