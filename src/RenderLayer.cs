// The layer a blade is drawn on.
public class RenderLayer 
{
}
