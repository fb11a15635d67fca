namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// Base of the DTOs carried between client and server; ToText is the line shown for the item.
    /// </summary>
    public abstract class BaseDto
    {
        public virtual string ToText { get; set; } = string.Empty;
    }
}
