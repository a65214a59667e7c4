/*
 * Plain record of a car with an ID, name and integer price. The strings start empty rather than
 * null and the price starts at 0, and the setters accept any value unchecked.
 */
namespace SNSHelper.Kaixin001.Entity.Parking
{
    public class Car
    {
        private string id = string.Empty;
        private string name = string.Empty;
        private int price;

        public string ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public int Price
        {
            get
            {
                return this.price;
            }
            set
            {
                this.price = value;
            }
        }
    }
}
