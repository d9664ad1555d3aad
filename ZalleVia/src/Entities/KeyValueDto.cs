/*
 * Carries an id, an integer key and a text value, with a sort letter and equality based on id and
 * value.
 */
using Newtonsoft.Json;

namespace ZalleVia.Entities
{
    public class KeyValueDto
    {
        public int Id { get; set; }

        public int Key { get; set; }

        public string ExternalId { get; set; }

        public string Value { get; set; }

        public string Name { get; set; }

        [JsonIgnore]
        public string NameSort => !string.IsNullOrWhiteSpace(Value) && Value.Length > 0 ? Value[0].ToString().ToUpper() : "?";

        public override bool Equals(object obj)
        {
            var o = obj as KeyValueDto;

            if (o == null)
            {
                return false;
            }

            // Key, ExternalId and Name are left out of both equality and hash.
            return Id == o.Id && Value == o.Value;
        }

        public override int GetHashCode()
        {
            return unchecked(Id * 397 ^ (Value != null ? Value.GetHashCode() : 0));
        }
    }
}
