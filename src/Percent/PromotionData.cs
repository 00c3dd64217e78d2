namespace Percent
{
    public enum PromotionType { IMAGE, VIDEO }

    [System.Serializable]
    public class PromotionData
    {
        // The promotion the last load brought, null after a failed load.
        public static PromotionData crossPromotionData;

        public PromotionType type;
    }
}
