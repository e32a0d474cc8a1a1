namespace BraneVia
{
    /// <summary>
    /// One sale as it is sent to the server.
    /// </summary>
    public class SalesInfo
    {
        public string equipment_id;
        public string frame_code;
        public string background_file;
        public string brand_code;
        public string payment_method;
        public int print_count;
        public double unit_price;
        public double total_price;
        public double real_price;
        public string sale_local_time;
    }
}
