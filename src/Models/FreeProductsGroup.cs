/*
 * JSON model with no properties, so Newtonsoft ignores any members it receives.
 */
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class FreeProductsGroup
    {
    }
}
