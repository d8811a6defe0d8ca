/*
 * One entry in a card's History, made of a Title, a Date and AssignedPoints. AssignedPoints is a
 * signed short, so its values range from -32768 to 32767.
 */
using System;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Cards
{
    public class HistoryItem : BaseModel
    {
        private string _title;
        private DateTime _date;
        private short _assignedPoints;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        public short AssignedPoints
        {
            get => _assignedPoints;
            set => SetProperty(ref _assignedPoints, value, nameof(AssignedPoints));
        }

        public DateTime Date
        {
            get => _date;
            set => SetProperty(ref _date, value, nameof(Date));
        }


    }
}
