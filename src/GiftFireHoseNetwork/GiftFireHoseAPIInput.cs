/*
 * Base of the request bodies; a subclass's public fields are what GiftFireHoseRequest posts as JSON.
 */
namespace GiftFireHoseNetwork
{
    public class GiftFireHoseAPIInput
    {
    }
}
