/*
 * Describes one downloadable distribution file as received from the server, mapping the JSON keys
 * id, software_id, size, name and url onto properties.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace VelmeLio.Components
{
    // Дистрибутив с сервера
    [DataContract]
    public class ContentDistrs : INotifyPropertyChanged
    {
        #region Properties
        [DataMember(Name = "id")]
        public int ID { set; get; }

        [DataMember(Name = "software_id")]
        public int SoftwareID { set; get; }

        /// <summary>
        /// Nullable, so a missing or null size stays null instead of becoming 0.
        /// </summary>
        [DataMember(Name = "size")]
        public long? Size { set; get; }
        [DataMember(Name = "name")]
        public string NameFile { set; get; }

        [DataMember(Name = "url")]
        public string Url { set; get; }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills prop with the calling member's name when the argument is omitted.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
