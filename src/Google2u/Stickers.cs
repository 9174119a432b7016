/*
 * Holds a fixed table of 183 sticker entries plus one leading header row, built once in memory and
 * shared through a single lazily created instance. The private constructor fills Rows in a set
 * order, and the rowIds enumeration and the rowNames array list the same keys in that same order.
 * Lookups turn a key, given either as a rowIds value or as its name string, into an index into
 * Rows. Those lookups depend on position alone, so adding, removing or reordering a row means
 * changing the constructor, rowIds and rowNames together. A failed string lookup writes an error
 * to the Unity console and returns null instead of throwing.
 */
using System.Collections.Generic ;
namespace Google2u
{
public sealed class Stickers : IGoogle2uDB
    {
        /// <summary>
        /// Key names in table order, 184 entries with "Type" at index 0, the same spelling and
        /// order as rowIds and the first argument of each row in the constructor. Nothing in this
        /// class reads it, so it is kept in step by hand. A key added to the constructor but not
        /// here leaves this array one short, and any code that pairs its positions with Rows would
        /// then read the wrong row.
        /// </summary>
        public string[] rowNames = new string[]{"Type","Id_beach1","Id_beach2","Id_beach3","Id_beach4","Id_beach5","Id_beach6","Id_beach7","Id_beach8","Id_beauty1","Id_beauty2","Id_beauty3","Id_beauty4","Id_beauty5","Id_beauty6","Id_beauty7","Id_beauty8","Id_beauty9","Id_cinema1","Id_cinema2","Id_cinema3","Id_cinema4","Id_cinema5","Id_cinema6","Id_cinema7","Id_cinema8","Id_dance1","Id_dance2","Id_dance3","Id_dance4","Id_dance5","Id_dance6","Id_dance7","Id_dance8","Id_dance9","Id_daycare1","Id_daycare2","Id_daycare3","Id_daycare4","Id_daycare5","Id_daycare6","Id_daycare7","Id_daycare8","Id_daycare9","Id_fashion1","Id_fashion2","Id_fashion3","Id_fashion4","Id_fashion5","Id_fashion6","Id_fashion7","Id_firestation1","Id_firestation2","Id_firestation3","Id_firestation4","Id_firestation5","Id_firestation6","Id_firestation7","Id_firestation8","Id_garage1","Id_garage2","Id_garage3","Id_garage4","Id_garage5","Id_garage6","Id_garage7","Id_garage8","Id_garage9","Id_garage10","Id_garage11","Id_garage12","Id_grandpa1","Id_grandpa2","Id_grandpa3","Id_grandpa4","Id_grandpa5","Id_grandpa6","Id_grandpa7","Id_grandpa8","Id_grandpa9","Id_grandpa10","Id_haunted1","Id_haunted2","Id_haunted3","Id_haunted4","Id_haunted5","Id_haunted6","Id_haunted7","Id_haunted8","Id_home1","Id_home2","Id_home3","Id_home4","Id_home5","Id_home6","Id_home7","Id_hospital1","Id_hospital2","Id_hospital3","Id_hospital4","Id_hospital5","Id_hospital6","Id_hospital7","Id_hospital8","Id_hospital9","Id_hotel1","Id_hotel2","Id_hotel3","Id_hotel4","Id_hotel5","Id_hotel6","Id_hotel7","Id_hotel8","Id_hotel9","Id_museum1","Id_museum2","Id_museum3","Id_museum4","Id_museum5","Id_museum6","Id_museum7","Id_museum8","Id_museum9","Id_pet1","Id_pet2","Id_pet3","Id_pet4","Id_pet5","Id_pet6","Id_pet7","Id_pet8","Id_pet9","Id_pet10","Id_police1","Id_police2","Id_police3","Id_police4","Id_police5","Id_police6","Id_police7","Id_police8","Id_preschool1","Id_preschool2","Id_preschool3","Id_preschool4","Id_preschool5","Id_preschool6","Id_preschool7","Id_preschool8","Id_school1","Id_school2","Id_school3","Id_school4","Id_school5","Id_school6","Id_school7","Id_school8","Id_spa1","Id_spa2","Id_spa3","Id_spa4","Id_spa5","Id_spa6","Id_spa7","Id_spa8","Id_spa9","Id_store1","Id_store2","Id_store3","Id_store4","Id_store5","Id_store6","Id_store7","Id_store8","Id_store9","Id_store10","Id_store11","Id_store12","Id_wedding1","Id_wedding2","Id_wedding3","Id_wedding4","Id_wedding5","Id_wedding6"};
       
        #region Singleton Access
        /// <summary>
        /// Holder for the single Stickers object. Because it is nested and private, nothing but
        /// Instance can touch it, so the table is built only when Instance is first read and not
        /// when Stickers itself is first mentioned.
        /// </summary>
        private class NestedStickers
        {
            /// <summary>
            /// The empty static constructor is needed even though it does nothing. Under C# rules,
            /// a type without one may run its static field initializers at any earlier point the
            /// runtime chooses. Having one makes the runtime build instance exactly on first access
            /// to NestedStickers, and the runtime runs that type initialization once even when
            /// several threads arrive together.
            /// </summary>
            static NestedStickers()
            {
            }
            /// <summary>
            /// Built once by the runtime's type initializer, which runs the private constructor and
            /// so fills all 184 rows before any caller can see the object. readonly stops the
            /// reference from being replaced, but Rows inside it stays a public, changeable list.
            /// </summary>
            internal static readonly Stickers instance = new Stickers();
        }
        
        /// <summary>
        /// The only way to get a Stickers object, since the constructor is private. Every read
        /// returns the same object, so any change a caller makes to Rows is seen by every other
        /// caller for the rest of the run.
        /// </summary>
        public static Stickers Instance
        {
            get
            {
                // The first read triggers construction of the whole table; later reads only return
                // the stored reference, with no lock or check of their own.
                return NestedStickers.instance ;
				
            }
        }
        #endregion
        /// <summary>
        /// Fills Rows in key order so that the position of each row equals its rowIds value. The
        /// Rows field initializer runs before this body even though the field is declared further
        /// down the class, so Rows already holds an empty list at the first Add. Each row passes
        /// seven strings: the key, then six values whose column types are named by the header row.
        /// </summary>
        private Stickers()
        {
            // Header row at index 0, matching rowIds.Type = 0. Instead of sticker data it holds
            // one type label for each of the six value columns: enum, string, int, enum, string,
            // string. It must stay first, since every data row depends on sitting exactly one
            // place after it, and a lookup of Type returns this row like any other.
            Rows.Add(new StickersRow("Type","enum","string","int","enum","string","string"));
            // First data row, at index 1 to match rowIds.Id_beach1 = 1. Its columns are a group
            // label, a display name, a number stored as the string "1", a rarity label, a resource
            // path and an image address. The doubled backslashes in the path are C# escapes, so
            // the stored text has one backslash between each folder and the next.
            Rows.Add(new StickersRow("Id_beach1","ID_Beach","Coral reef","1","Common","bg_items\\Sticker_beach\\Sticker_beach 9","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beach2","ID_Beach","Sunglasses","2","Common","bg_items\\Sticker_beach\\Sticker_beach 7","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beach3","ID_Beach","Pirate Hat","3","Common","bg_items\\Sticker_beach\\Sticker_beach 6","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beach4","ID_Beach","Beach Ball","4","Common","bg_items\\Sticker_beach\\Sticker_beach 4","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beach5","ID_Beach","Wrecked ship","5","Common","bg_items\\Sticker_beach\\Sticker_beach 11","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beach6","ID_Beach","Treasure Box","6","Rare","bg_items\\Sticker_beach\\Sticker_beach 10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beach7","ID_Beach","Mermaid","7","Uncommon","bg_items\\Sticker_beach\\Sticker_beach  9","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beach8","ID_Beach","Diver","8","Rare","bg_items\\Sticker_beach\\Sticker_beach  10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty1","ID_Beauty","Lighting","9","Common","bg_items\\Sticker_beauty\\Sticker_Beauty-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty2","ID_Beauty","Statue","10","Common","bg_items\\Sticker_beauty\\Sticker_Beauty-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty3","ID_Beauty","Spray","11","Common","bg_items\\Sticker_beauty\\Sticker_Beauty-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty4","ID_Beauty","Crown","12","Common","bg_items\\Sticker_beauty\\Sticker_Beauty-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty5","ID_Beauty","Shoes","13","Common","bg_items\\Sticker_beauty\\Sticker_Beauty-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty6","ID_Beauty","Award","14","Common","bg_items\\Sticker_beauty\\Sticker_Beauty-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty7","ID_Beauty","Bouquet","15","Uncommon","bg_items\\Sticker_beauty\\Sticker_Beauty-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty8","ID_Beauty","Dancer","16","Uncommon","bg_items\\Sticker_beauty\\Sticker_Beauty-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_beauty9","ID_Beauty","Hairdresser","17","Rare","bg_items\\Sticker_beauty\\Sticker_Beauty-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // The cinema rows keep the same shape as the others: key, group label, name, number as
            // a string, rarity, path, image address. Their number column goes from 18 to 25,
            // matching rowIds Id_cinema1 = 18 through Id_cinema8 = 25. That works only because
            // beach and beauty take up exactly the 17 places before them.
            Rows.Add(new StickersRow("Id_cinema1","ID_Сinema","Oscar","18","Common","bg_items\\Sticker_cinema\\Sticker_cinema-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_cinema2","ID_Сinema","Megaphone","19","Common","bg_items\\Sticker_cinema\\Sticker_cinema-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_cinema3","ID_Сinema","Video camera","20","Common","bg_items\\Sticker_cinema\\Sticker_cinema-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_cinema4","ID_Сinema","Movie Clapper","21","Common","bg_items\\Sticker_cinema\\Sticker_cinema-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_cinema5","ID_Сinema","Frog","22","Common","bg_items\\Sticker_cinema\\Sticker_cinema-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_cinema6","ID_Сinema","Princess","23","Rare","bg_items\\Sticker_cinema\\Sticker_cinema-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_cinema7","ID_Сinema","Popcorn Girl","24","Uncommon","bg_items\\Sticker_cinema\\Sticker_cinema-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_cinema8","ID_Сinema","Popcorn","25","Uncommon","bg_items\\Sticker_cinema\\Sticker_cinema-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // In every row shown, the fourth column equals the row's position in Rows. For
            // example, Id_dance1 sits after the header, 8 beach rows, 9 beauty rows and 8 cinema
            // rows, so it lands at 1 + 8 + 9 + 8 = 26, which is both its rowIds value and its
            // stored "26". Inserting a row in the middle moves every later row one place, so their
            // stored numbers and enum values would no longer match unless all of them were
            // renumbered.
            Rows.Add(new StickersRow("Id_dance1","ID_Dance","Drums","26","Common","bg_items\\Sticker_dance\\Sticker_dance 10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_dance2","ID_Dance","Stereo","27","Common","bg_items\\Sticker_dance\\Sticker_dance 11","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_dance3","ID_Dance","Cup","28","Common","bg_items\\Sticker_dance\\Sticker_dance 5","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_dance4","ID_Dance","Disco lights","29","Common","bg_items\\Sticker_dance\\Sticker_dance 6","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_dance5","ID_Dance","Microphone","30","Common","bg_items\\Sticker_dance\\Sticker_dance 7","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_dance6","ID_Dance","Lights","31","Common","bg_items\\Sticker_dance\\Sticker_dance 8","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_dance7","ID_Dance","Megaphone","32","Uncommon","bg_items\\Sticker_dance\\Sticker_dance 9","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_dance8","ID_Dance","Cheerleader","33","Uncommon","bg_items\\Sticker_dance\\Sticker_dance-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_dance9","ID_Dance","Dancer Brkdns","34","Rare","bg_items\\Sticker_dance\\Sticker_dance-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Daycare uses nine keys, values 35 to 43. Display names can repeat, as with the three
            // "Girl" rows here. That is harmless to lookups, because rows are found by key
            // position and never by name.
            Rows.Add(new StickersRow("Id_daycare1","ID_Daycare","Pacifier","35","Common","bg_items\\Sticker_daycare\\Sticker_daycare 1","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_daycare2","ID_Daycare","Bottle","36","Common","bg_items\\Sticker_daycare\\Sticker_daycare 10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_daycare3","ID_Daycare","Birthday hat","37","Common","bg_items\\Sticker_daycare\\Sticker_daycare 3","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_daycare4","ID_Daycare","Train","38","Common","bg_items\\Sticker_daycare\\Sticker_daycare 8","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_daycare5","ID_Daycare","Doll","39","Rare","bg_items\\Sticker_daycare\\Sticker_daycare 9","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Same display name as Id_daycare7 and Id_daycare9, but a different key, number,
            // rarity and path, so each of the three is its own row at 40, 41 and 43.
            Rows.Add(new StickersRow("Id_daycare6","ID_Daycare","Girl","40","Common","bg_items\\Sticker_daycare\\Sticker_daycare-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_daycare7","ID_Daycare","Girl","41","Uncommon","bg_items\\Sticker_daycare\\Sticker_daycare-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_daycare8","ID_Daycare","Boy","42","Uncommon","bg_items\\Sticker_daycare\\Sticker_daycare-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_daycare9","ID_Daycare","Girl","43","Uncommon","bg_items\\Sticker_daycare\\Sticker_daycare-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_fashion1","ID_Fashion","Wig","44","Common","bg_items\\Sticker_fashion\\Sticker_fashion-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_fashion2","ID_Fashion","Makeup","45","Common","bg_items\\Sticker_fashion\\Sticker_fashion-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_fashion3","ID_Fashion","Camera","46","Common","bg_items\\Sticker_fashion\\Sticker_fashion-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_fashion4","ID_Fashion","Lamp post","47","Common","bg_items\\Sticker_fashion\\Sticker_fashion-12","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_fashion5","ID_Fashion","Lighting","48","Uncommon","bg_items\\Sticker_fashion\\Sticker_fashion-13","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_fashion6","ID_Fashion","Model","49","Uncommon","bg_items\\Sticker_fashion\\Sticker_fashion-14","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_fashion7","ID_Fashion","Model","50","Rare","bg_items\\Sticker_fashion\\Sticker_fashion-15","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // The firestation rows cover values 51 to 58. Their path names mix forms,
            // "Sticker_firestation 1" with a space and "Sticker_firestation-02" with a dash. The
            // path is stored exactly as written, so a resource must exist under that exact name
            // for whatever code loads it.
            Rows.Add(new StickersRow("Id_firestation1","ID_Firestation","Fire Truck","51","Common","bg_items\\Sticker_firestation\\Sticker_firestation 1","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_firestation2","ID_Firestation","Fire Hydrant","52","Common","bg_items\\Sticker_firestation\\Sticker_firestation 2","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_firestation3","ID_Firestation","Alarms","53","Common","bg_items\\Sticker_firestation\\Sticker_firestation 3","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_firestation4","ID_Firestation","Helmet","54","Common","bg_items\\Sticker_firestation\\Sticker_firestation 5","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_firestation5","ID_Firestation","Flashlight","55","Common","bg_items\\Sticker_firestation\\Sticker_firestation 6","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_firestation6","ID_Firestation","Walkie-Talkie","56","Uncommon","bg_items\\Sticker_firestation\\Sticker_firestation 8","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_firestation7","ID_Firestation","Paramedic","57","Uncommon","bg_items\\Sticker_firestation\\Sticker_firestation-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_firestation8","ID_Firestation","Fireman","58","Rare","bg_items\\Sticker_firestation\\Sticker_firestation-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Garage has twelve rows, values 59 to 70, one of the two largest groups along with
            // store.
            Rows.Add(new StickersRow("Id_garage1","ID_Garage","Flag","59","Common","bg_items\\Sticker_garage\\Sticker_garage-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage2","ID_Garage","Oil","60","Common","bg_items\\Sticker_garage\\Sticker_garage-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage3","ID_Garage","Wheels","61","Common","bg_items\\Sticker_garage\\Sticker_garage-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage4","ID_Garage","Car","62","Common","bg_items\\Sticker_garage\\Sticker_garage-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage5","ID_Garage","Battery meter","63","Common","bg_items\\Sticker_garage\\Sticker_garage-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage6","ID_Garage","Screwdriver","64","Common","bg_items\\Sticker_garage\\Sticker_garage-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage7","ID_Garage","Race driver","65","Common","bg_items\\Sticker_garage\\Sticker_garage-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage8","ID_Garage","Wax","66","Common","bg_items\\Sticker_garage\\Sticker_garage-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage9","ID_Garage","Helmet","67","Common","bg_items\\Sticker_garage\\Sticker_garage-12","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage10","ID_Garage","Brush","68","Uncommon","bg_items\\Sticker_garage\\Sticker_garage-13","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_garage11","ID_Garage","Engine","69","Uncommon","bg_items\\Sticker_garage\\Sticker_garage-15","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Last garage row, at index 70. Its display name "Race driver" repeats Id_garage7 at
            // 65, but the rarity column tells them apart, Rare here and Common there.
            Rows.Add(new StickersRow("Id_garage12","ID_Garage","Race driver","70","Rare","bg_items\\Sticker_garage\\Sticker_garage-16","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa1","ID_Grandpa","Glove","71","Common","bg_items\\Sticker_grandpa\\Sticker_grandpa-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa2","ID_Grandpa","Cotton balls","72","Common","bg_items\\Sticker_grandpa\\Sticker_grandpa-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa3","ID_Grandpa","Strawberry jam","73","Common","bg_items\\Sticker_grandpa\\Sticker_grandpa-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa4","ID_Grandpa","Grandmother","74","Common","bg_items\\Sticker_grandpa\\Sticker_grandpa-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa5","ID_Grandpa","Grandpa's Teeth","75","Common","bg_items\\Sticker_grandpa\\Sticker_grandpa-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa6","ID_Grandpa","Horse","76","Common","bg_items\\Sticker_grandpa\\Sticker_grandpa-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa7","ID_Grandpa","Glasses","77","Common","bg_items\\Sticker_grandpa\\Sticker_grandpa-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa8","ID_Grandpa","Saxophone","78","Uncommon","bg_items\\Sticker_grandpa\\Sticker_grandpa-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_grandpa9","ID_Grandpa","Grandmother","79","Uncommon","bg_items\\Sticker_grandpa\\Sticker_grandpa-14","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Last grandpa row, index 80. Grandpa runs 71 to 80, so the next group, haunted,
            // starts at 81.
            Rows.Add(new StickersRow("Id_grandpa10","ID_Grandpa","Grandfather","80","Rare","bg_items\\Sticker_grandpa\\Sticker_grandpa-15","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_haunted1","ID_Haunted","Frankenstein","81","Common","bg_items\\Sticker_haunted\\Sticker_haunted-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_haunted2","ID_Haunted","Witch","82","Common","bg_items\\Sticker_haunted\\Sticker_haunted-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_haunted3","ID_Haunted","Clown","83","Rare","bg_items\\Sticker_haunted\\Sticker_haunted-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_haunted4","ID_Haunted","Lizard eye bowl","84","Common","bg_items\\Sticker_haunted\\Sticker_haunted-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_haunted5","ID_Haunted","Carnivorous plant","85","Common","bg_items\\Sticker_haunted\\Sticker_haunted-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_haunted6","ID_Haunted","Teeth","86","Uncommon","bg_items\\Sticker_haunted\\Sticker_haunted-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_haunted7","ID_Haunted","Witch pot","87","Uncommon","bg_items\\Sticker_haunted\\Sticker_haunted-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_haunted8","ID_Haunted","Lamp","88","Common","bg_items\\Sticker_haunted\\Sticker_haunted-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Home rows take values 89 to 95. Rarity does not follow position within a group: here
            // the third row, Id_home3 at 91, is Rare while those on either side are Common.
            Rows.Add(new StickersRow("Id_home1","ID_Home","Birthday cake","89","Common","bg_items\\Sticker_home\\Sticker_home 1","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_home2","ID_Home","Cubes","90","Common","bg_items\\Sticker_home\\Sticker_home 2","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_home3","ID_Home","Kids","91","Rare","bg_items\\Sticker_home\\Sticker_home-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_home4","ID_Home","Girl","92","Common","bg_items\\Sticker_home\\Sticker_home-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_home5","ID_Home","Boy","93","Uncommon","bg_items\\Sticker_home\\Sticker_home-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_home6","ID_Home","Girl","94","Uncommon","bg_items\\Sticker_home\\Sticker_home-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_home7","ID_Home","Boy","95","Common","bg_items\\Sticker_home\\Sticker_home-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Hospital, values 96 to 104. The path suffixes are not ordered with the keys, and
            // Id_hospital8 points at "Sticker_hospital-6" without a leading zero. The path is
            // looked up only as a literal string, so the key order has no effect on which resource
            // a row names.
            Rows.Add(new StickersRow("Id_hospital1","ID_Hospital","Nurse","96","Common","bg_items\\Sticker_hospital\\Sticker_hospital-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hospital2","ID_Hospital","Doctor","97","Rare","bg_items\\Sticker_hospital\\Sticker_hospital-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hospital3","ID_Hospital","Pregnant woman","98","Common","bg_items\\Sticker_hospital\\Sticker_hospital-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hospital4","ID_Hospital","Hospital bed","99","Common","bg_items\\Sticker_hospital\\Sticker_hospital-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hospital5","ID_Hospital","Thermometer","100","Common","bg_items\\Sticker_hospital\\Sticker_hospital-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hospital6","ID_Hospital","Newborn bed","101","Common","bg_items\\Sticker_hospital\\Sticker_hospital-12","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hospital7","ID_Hospital","Doctor Bag","102","Uncommon","bg_items\\Sticker_hospital\\Sticker_hospital-13","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hospital8","ID_Hospital","Clock","103","Uncommon","bg_items\\Sticker_hospital\\Sticker_hospital-6","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hospital9","ID_Hospital","Heart Monitor","104","Common","bg_items\\Sticker_hospital\\Sticker_hospital-9","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Hotel, values 105 to 113. As in the other groups, the group label in the second
            // column is repeated on every row, so rows can be grouped by that label without
            // parsing the key text.
            Rows.Add(new StickersRow("Id_hotel1","ID_Hotel","Perfume","105","Common","bg_items\\Sticker_hotel\\Sticker_hotel-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hotel2","ID_Hotel","Phone","106","Common","bg_items\\Sticker_hotel\\Sticker_hotel-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hotel3","ID_Hotel","Royal Bed","107","Common","bg_items\\Sticker_hotel\\Sticker_hotel-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hotel4","ID_Hotel","Chandelier","108","Common","bg_items\\Sticker_hotel\\Sticker_hotel-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hotel5","ID_Hotel","Suitcase","109","Common","bg_items\\Sticker_hotel\\Sticker_hotel-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hotel6","ID_Hotel","Do not disturb sign","110","Common","bg_items\\Sticker_hotel\\Sticker_hotel-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hotel7","ID_Hotel","Cocktail","111","Uncommon","bg_items\\Sticker_hotel\\Sticker_hotel-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hotel8","ID_Hotel","Housekeeping","112","Rare","bg_items\\Sticker_hotel\\Sticker_hotel-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_hotel9","ID_Hotel","Bell Boy","113","Uncommon","bg_items\\Sticker_hotel\\Sticker_hotel-12","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // Museum, values 114 to 122. The image address column changes kind partway through
            // this group, from the .png value to a .jpeg value, and keeps the .jpeg value on every
            // later row down to the end of the table.
            Rows.Add(new StickersRow("Id_museum1","ID_Museum","Dinosaur Skeleton","114","Common","bg_items\\Sticker_museum\\Sticker_museum-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_museum2","ID_Museum","Lighting ball","115","Common","bg_items\\Sticker_museum\\Sticker_museum-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_museum3","ID_Museum","Catapult","116","Rare","bg_items\\Sticker_museum\\Sticker_museum-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_museum4","ID_Museum","Egyptian dog","117","Common","bg_items\\Sticker_museum\\Sticker_museum-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_museum5","ID_Museum","Viking boat","118","Common","bg_items\\Sticker_museum\\Sticker_museum-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_museum6","ID_Museum","Spaceship","119","Common","bg_items\\Sticker_museum\\Sticker_museum-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            Rows.Add(new StickersRow("Id_museum7","ID_Museum","Egyptian symbol","120","Uncommon","bg_items\\Sticker_museum\\Sticker_museum-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-a-150x150.png"));
            // First row with the .jpeg image address, at index 121. Rows up to 120 carry the .png
            // address.
            Rows.Add(new StickersRow("Id_museum8","ID_Museum","Egyptian princess","121","Uncommon","bg_items\\Sticker_museum\\Sticker_museum-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_museum9","ID_Museum","Knight","122","Common","bg_items\\Sticker_museum\\Sticker_museum-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            // Pet has ten rows, values 123 to 132. Id_pet10 sits right after Id_pet9, so by
            // position "Id_pet10" and "Id_pet1" are different keys and lookups treat them as such.
            Rows.Add(new StickersRow("Id_pet1","ID_Pet","X-ray image","123","Common","bg_items\\Sticker_pet\\Sticker_pet-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet2","ID_Pet","Veterinarian","124","Common","bg_items\\Sticker_pet\\Sticker_pet-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet3","ID_Pet","Veterinarian","125","Common","bg_items\\Sticker_pet\\Sticker_pet-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet4","ID_Pet","Crab","126","Common","bg_items\\Sticker_pet\\Sticker_pet-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet5","ID_Pet","Dog","127","Rare","bg_items\\Sticker_pet\\Sticker_pet-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet6","ID_Pet","Water bowl","128","Common","bg_items\\Sticker_pet\\Sticker_pet-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet7","ID_Pet","Girl","129","Common","bg_items\\Sticker_pet\\Sticker_pet-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet8","ID_Pet","Boy","130","Uncommon","bg_items\\Sticker_pet\\Sticker_pet-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet9","ID_Pet","Poop","131","Uncommon","bg_items\\Sticker_pet\\Sticker_pet-12","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_pet10","ID_Pet","Steak","132","Common","bg_items\\Sticker_pet\\Sticker_pet-13","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            // Police, values 133 to 140, and its first row is the Rare one. The rarity label is
            // one of the three strings Common, Uncommon or Rare in every row shown.
            Rows.Add(new StickersRow("Id_police1","ID_Police","Helicopter","133","Rare","bg_items\\Sticker_police\\Sticker_police 1","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_police2","ID_Police","Speaker","134","Common","bg_items\\Sticker_police\\Sticker_police 3","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_police3","ID_Police","Keys","135","Common","bg_items\\Sticker_police\\Sticker_police 7","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_police4","ID_Police","Donuts","136","Common","bg_items\\Sticker_police\\Sticker_police 8","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_police5","ID_Police","Siren","137","Common","bg_items\\Sticker_police\\Sticker_police 9","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_police6","ID_Police","Detective","138","Uncommon","bg_items\\Sticker_police\\Sticker_police-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_police7","ID_Police","Policeman","139","Uncommon","bg_items\\Sticker_police\\Sticker_police-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_police8","ID_Police","Thief","140","Common","bg_items\\Sticker_police\\Sticker_police-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            // Preschool, values 141 to 148. The two "School girl" rows at 146 and 147 share name
            // and rarity and differ only in key, number and path.
            Rows.Add(new StickersRow("Id_preschool1","ID_Preschool","Scarecrow","141","Common","bg_items\\Sticker_preschool\\Sticker_preschool-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_preschool2","ID_Preschool","Sunflower","142","Common","bg_items\\Sticker_preschool\\Sticker_preschool-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_preschool3","ID_Preschool","Sunflower seeds","143","Common","bg_items\\Sticker_preschool\\Sticker_preschool-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_preschool4","ID_Preschool","Flower shower","144","Rare","bg_items\\Sticker_preschool\\Sticker_preschool-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_preschool5","ID_Preschool","Teacher","145","Common","bg_items\\Sticker_preschool\\Sticker_preschool-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_preschool6","ID_Preschool","School girl","146","Uncommon","bg_items\\Sticker_preschool\\Sticker_preschool-12","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_preschool7","ID_Preschool","School girl","147","Uncommon","bg_items\\Sticker_preschool\\Sticker_preschool-13","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_preschool8","ID_Preschool","School Boy","148","Common","bg_items\\Sticker_preschool\\Sticker_preschool-14","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            // School, values 149 to 156. Id_school5 has the path suffix "-06-01", which is stored
            // as is like every other path.
            Rows.Add(new StickersRow("Id_school1","ID_School","Cup","149","Common","bg_items\\Sticker_school\\Sticker_school-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_school2","ID_School","Paper plane","150","Common","bg_items\\Sticker_school\\Sticker_school-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_school3","ID_School","Basketball","151","Common","bg_items\\Sticker_school\\Sticker_school-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_school4","ID_School","Guitar","152","Common","bg_items\\Sticker_school\\Sticker_school-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_school5","ID_School","Laboratory suit","153","Common","bg_items\\Sticker_school\\Sticker_school-06-01","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_school6","ID_School","School bag","154","Uncommon","bg_items\\Sticker_school\\Sticker_school-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_school7","ID_School","Teacher","155","Uncommon","bg_items\\Sticker_school\\Sticker_school-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_school8","ID_School","Tennis player","156","Rare","bg_items\\Sticker_school\\Sticker_school-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            // Spa, values 157 to 165. As elsewhere, the order of rarities inside the group follows
            // the listed rows and nothing else.
            Rows.Add(new StickersRow("Id_spa1","ID_Spa","Brush","157","Common","bg_items\\Sticker_spa\\Sticker_spa-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_spa2","ID_Spa","Toothbrush","158","Common","bg_items\\Sticker_spa\\Sticker_spa-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_spa3","ID_Spa","Liquid soap","159","Common","bg_items\\Sticker_spa\\Sticker_spa-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_spa4","ID_Spa","Model","160","Rare","bg_items\\Sticker_spa\\Sticker_spa-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_spa5","ID_Spa","Shampoo","161","Common","bg_items\\Sticker_spa\\Sticker_spa-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_spa6","ID_Spa","Air Dryer","162","Common","bg_items\\Sticker_spa\\Sticker_spa-08","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_spa7","ID_Spa","Evening dress","163","Uncommon","bg_items\\Sticker_spa\\Sticker_spa-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_spa8","ID_Spa","Soap","164","Uncommon","bg_items\\Sticker_spa\\Sticker_spa-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_spa9","ID_Spa","Nail Polish","165","Common","bg_items\\Sticker_spa\\Sticker_spa-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            // Store has twelve rows, values 166 to 177, the same size as garage.
            Rows.Add(new StickersRow("Id_store1","ID_Store","Muffin","166","Common","bg_items\\Sticker_store\\Sticker_store-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store2","ID_Store","Hamburger","167","Common","bg_items\\Sticker_store\\Sticker_store-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store3","ID_Store","Shopping Cart","168","Common","bg_items\\Sticker_store\\Sticker_store-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store4","ID_Store","Chocolate milk","169","Common","bg_items\\Sticker_store\\Sticker_store-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store5","ID_Store","Strawberry-flavored milk","170","Common","bg_items\\Sticker_store\\Sticker_store-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store6","ID_Store","Surprise eggs","171","Common","bg_items\\Sticker_store\\Sticker_store-09","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store7","ID_Store","Seller","172","Common","bg_items\\Sticker_store\\Sticker_store-10","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store8","ID_Store","Cash register","173","Common","bg_items\\Sticker_store\\Sticker_store-11","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store9","ID_Store","Grandpa candy stick","174","Common","bg_items\\Sticker_store\\Sticker_store-12","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store10","ID_Store","School Girl","175","Uncommon","bg_items\\Sticker_store\\Sticker_store-13","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store11","ID_Store","Waitress","176","Uncommon","bg_items\\Sticker_store\\Sticker_store-14","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_store12","ID_Store","Popcorn machine","177","Rare","bg_items\\Sticker_store\\Sticker_store-15","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            // Wedding is the last group, values 178 to 183. Any new group placed after it
            // continues from 184, which keeps every earlier row where it is.
            Rows.Add(new StickersRow("Id_wedding1","ID_Wedding","Wedding cake","178","Common","bg_items\\Sticker_wedding\\Sticker_wedding-02","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_wedding2","ID_Wedding","Wedding ring","179","Common","bg_items\\Sticker_wedding\\Sticker_wedding-03","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_wedding3","ID_Wedding","Surprise box","180","Rare","bg_items\\Sticker_wedding\\Sticker_wedding-04","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_wedding4","ID_Wedding","Bride","181","Uncommon","bg_items\\Sticker_wedding\\Sticker_wedding-05","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            Rows.Add(new StickersRow("Id_wedding5","ID_Wedding","Groom","182","Uncommon","bg_items\\Sticker_wedding\\Sticker_wedding-06","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
            // Last row: index 183, stored number "183", matching rowIds.Id_wedding6 = 183. After
            // this Add, Rows.Count is 184, one header plus 183 stickers, the same as the length of
            // rowNames and the number of rowIds members.
            Rows.Add(new StickersRow("Id_wedding6","ID_Wedding","Man of religion","183","Common","bg_items\\Sticker_wedding\\Sticker_wedding-07","http://media.example/cms/wp-content/uploads/2014/11/sticker-b-150x150.jpeg"));
        }

        /// <summary>
        /// Keys for the table, in constructor order. No member sets an explicit value, so each
        /// takes its position: Type is 0 and Id_wedding6 is 183. The lookups cast a member to int
        /// and use that number directly as the index into Rows. Putting a new member anywhere but
        /// the end, or giving one a value by hand, moves which row every later key reads.
        /// </summary>
        public enum rowIds
        {
            /// <summary>
            /// Value 0, matching the header row of column type labels.
            /// </summary>
            Type,
            /// <summary>
            /// Value 1, matching the first data row, Rows[1], which holds "Coral reef" with number
            /// "1".
            /// </summary>
            Id_beach1,
            Id_beach2,
            Id_beach3,
            Id_beach4,
            Id_beach5,
            Id_beach6,
            Id_beach7,
            Id_beach8,
            Id_beauty1,
            Id_beauty2,
            Id_beauty3,
            Id_beauty4,
            Id_beauty5,
            Id_beauty6,
            Id_beauty7,
            Id_beauty8,
            Id_beauty9,
            Id_cinema1,
            Id_cinema2,
            Id_cinema3,
            Id_cinema4,
            Id_cinema5,
            Id_cinema6,
            Id_cinema7,
            Id_cinema8,
            Id_dance1,
            Id_dance2,
            Id_dance3,
            Id_dance4,
            Id_dance5,
            Id_dance6,
            Id_dance7,
            Id_dance8,
            Id_dance9,
            Id_daycare1,
            Id_daycare2,
            Id_daycare3,
            Id_daycare4,
            Id_daycare5,
            Id_daycare6,
            Id_daycare7,
            Id_daycare8,
            Id_daycare9,
            Id_fashion1,
            Id_fashion2,
            Id_fashion3,
            Id_fashion4,
            Id_fashion5,
            Id_fashion6,
            Id_fashion7,
            Id_firestation1,
            Id_firestation2,
            Id_firestation3,
            Id_firestation4,
            Id_firestation5,
            Id_firestation6,
            Id_firestation7,
            Id_firestation8,
            Id_garage1,
            Id_garage2,
            Id_garage3,
            Id_garage4,
            Id_garage5,
            Id_garage6,
            Id_garage7,
            Id_garage8,
            Id_garage9,
            /// <summary>
            /// Value 68, matching Rows[68], the "Brush" row. In the string lookups, the name must
            /// match a member name exactly and is case-sensitive, so "Id_garage10" is found but
            /// "id_garage10" raises ArgumentException and yields null.
            /// </summary>
            Id_garage10,
            Id_garage11,
            Id_garage12,
            Id_grandpa1,
            Id_grandpa2,
            Id_grandpa3,
            Id_grandpa4,
            Id_grandpa5,
            Id_grandpa6,
            Id_grandpa7,
            Id_grandpa8,
            Id_grandpa9,
            Id_grandpa10,
            Id_haunted1,
            Id_haunted2,
            Id_haunted3,
            Id_haunted4,
            Id_haunted5,
            Id_haunted6,
            Id_haunted7,
            Id_haunted8,
            Id_home1,
            Id_home2,
            Id_home3,
            Id_home4,
            Id_home5,
            Id_home6,
            Id_home7,
            Id_hospital1,
            Id_hospital2,
            Id_hospital3,
            Id_hospital4,
            Id_hospital5,
            Id_hospital6,
            Id_hospital7,
            Id_hospital8,
            Id_hospital9,
            Id_hotel1,
            Id_hotel2,
            Id_hotel3,
            Id_hotel4,
            Id_hotel5,
            Id_hotel6,
            Id_hotel7,
            Id_hotel8,
            Id_hotel9,
            Id_museum1,
            Id_museum2,
            Id_museum3,
            Id_museum4,
            Id_museum5,
            Id_museum6,
            Id_museum7,
            Id_museum8,
            Id_museum9,
            Id_pet1,
            Id_pet2,
            Id_pet3,
            Id_pet4,
            Id_pet5,
            Id_pet6,
            Id_pet7,
            Id_pet8,
            Id_pet9,
            Id_pet10,
            Id_police1,
            Id_police2,
            Id_police3,
            Id_police4,
            Id_police5,
            Id_police6,
            Id_police7,
            Id_police8,
            Id_preschool1,
            Id_preschool2,
            Id_preschool3,
            Id_preschool4,
            Id_preschool5,
            Id_preschool6,
            Id_preschool7,
            Id_preschool8,
            Id_school1,
            Id_school2,
            Id_school3,
            Id_school4,
            Id_school5,
            Id_school6,
            Id_school7,
            Id_school8,
            Id_spa1,
            Id_spa2,
            Id_spa3,
            Id_spa4,
            Id_spa5,
            Id_spa6,
            Id_spa7,
            Id_spa8,
            Id_spa9,
            Id_store1,
            Id_store2,
            Id_store3,
            Id_store4,
            Id_store5,
            Id_store6,
            Id_store7,
            Id_store8,
            Id_store9,
            Id_store10,
            Id_store11,
            Id_store12,
            Id_wedding1,
            Id_wedding2,
            Id_wedding3,
            Id_wedding4,
            Id_wedding5,
            /// <summary>
            /// Value 183, the last index in Rows. A member added after this one gets 184, which
            /// lines up only if the constructor adds its row after Id_wedding6.
            /// </summary>
            Id_wedding6
		}
		/// <summary>
		/// The backing list for every lookup. It is declared after the constructor, but its
		/// initializer still runs before the constructor body, so it is never null when rows are
		/// added. It is public and changeable, and all lookups go by position, so inserting or
		/// removing entries after construction changes which row each key returns.
		/// </summary>
		public System.Collections.Generic.List<StickersRow> Rows = new System.Collections.Generic.List<StickersRow>();
        /// <summary>
        /// Looks up a row by key name and returns it as IGoogle2uRow. It performs the same steps as
        /// GetRow(string), and the assignment compiles because each StickersRow converts to
        /// IGoogle2uRow.
        /// </summary>
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            // Starts as null, so any path that ends in the catch block returns null rather than a
            // stale or default row.
            Google2u.IGoogle2uRow result = null;
            try
            {
                // Enum.Parse turns the name into its rowIds value, which is cast to int and used
                // as the list index. For example, "Id_beach3" gives 3 and so Rows[3], "Pirate
                // Hat". Enum.Parse also takes a number written as a string, so "3" reaches that
                // same row.
                result = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (System.ArgumentException)
            {
                // Reached when Enum.Parse rejects the text, which includes null, since
                // ArgumentNullException derives from ArgumentException. It also catches
                // ArgumentOutOfRangeException from the list indexer, because that type derives
                // from ArgumentException too. The error goes to the Unity console and execution
                // continues with result still null.
                UnityEngine.Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            // Callers get null on failure rather than an exception, so they need to check for null
            // before using the row.
            return result;
        }
        /// <summary>
        /// Looks up by typed key, so no text parsing is involved. The row comes from casting the
        /// enum value to int and indexing Rows, and it is returned as IGoogle2uRow.
        /// </summary>
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            Google2u.IGoogle2uRow result = null;
            try
            {
                // Direct positional read. For example, rowIds.Id_store12 is 177, so this returns
                // Rows[177], the "Popcorn machine" row.
                result = Rows[(int)in_RowID];
            }
            catch (System.Collections.Generic.KeyNotFoundException err)
            {
                UnityEngine.Debug.LogError(in_RowID + " not found: " + err.Message);
            }
            return result;
        }
        /// <summary>
        /// Typed-key lookup that returns the concrete StickersRow, so its column fields can be read
        /// without a cast. It uses the same indexing as GetGenRow(rowIds).
        /// </summary>
        public StickersRow GetRow(rowIds in_RowID)
        {
            Google2u.StickersRow result = null;
            try
            {
                // rowIds.Id_wedding4 is 181, so this returns Rows[181], the "Bride" row. The
                // result is correct only while the enum order and the constructor order stay in
                // step.
                result = Rows[(int)in_RowID];
            }
            catch (System.Collections.Generic.KeyNotFoundException err)
            {
                UnityEngine.Debug.LogError(in_RowID + " not found: " + err.Message);
            }
            // Returns the row found by the index above. result is null only if the catch block
            // runs.
            return result;
        }
        /// <summary>
        /// Lookup by key name that returns the concrete StickersRow. It uses the same
        /// parse-then-index steps as GetGenRow(string), with the same null result and logged error
        /// when the name is not accepted.
        /// </summary>
        public StickersRow GetRow(string in_RowString)
        {
            Google2u.StickersRow result = null;
            try
            {
                // The name is parsed to its rowIds value and cast to int to index Rows. "Type"
                // gives 0 and returns the header row of column type labels, not a sticker, so
                // callers looking only for stickers need to skip it.
                result = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (System.ArgumentException)
            {
                // Logs the text that was passed in, so a misspelled or wrongly cased key shows up
                // as written. result stays null.
                UnityEngine.Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            // Returns either the matched row or null after the logged error.
            return result;
        }
    }
}
