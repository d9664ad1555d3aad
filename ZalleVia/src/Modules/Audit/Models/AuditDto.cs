/*
 * Holds an audit with its question list and converts those questions between their server shape
 * and the shape the filling screen binds to. FillQuestionNumbers prepares loaded questions for
 * display. FillComments copies edited values back for sending.
 */
using ZalleVia.Core.Base;
using ZalleVia.CustomControls;
using ZalleVia.Entities;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZalleVia.Modules.Audit.Models
{
    public class AuditDto : BindableBase
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
        public int Result { get; set; }
        private ObservableRangeCollection<AuditQuestionDto> _auditFormQuestions;
        public ObservableRangeCollection<AuditQuestionDto> AuditFormQuestions
        {
            get => _auditFormQuestions;
            set
            {
                _auditFormQuestions = value;
                OnPropertyChanged("AuditFormQuestions");
            }
        }
        /// <summary>
        /// Numbers questions from 1 in list order and seeds InternalRatedValue from RatedValue,
        /// turning null into 0. It also replaces null image lists with empty ones. For a Comment
        /// question the loop overwrites on each option, so question.Comment ends up holding the
        /// last option's comment.
        /// </summary>
        public void FillQuestionNumbers()
        {
            if (AuditFormQuestions != null && AuditFormQuestions.Any())
            {
                for (int i = 0; i < AuditFormQuestions.Count; i++)
                {
                    var question = AuditFormQuestions[i];
                    question.QuestionNumber = i + 1;
                    question.InternalRatedValue.Value = question.RatedValue ?? 0;
                    question.ImageUrls ??= new List<ImageUrlItem>();
                    question.Images ??= new List<ImageItem>();
                    if (question.Type == QuestionType.Comment)
                    {
                        foreach (var item in question.AuditFormOptions)
                        {
                            question.Comment = item.Comment;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies InternalRatedValue back to RatedValue for every question, so an unrated question
        /// is sent as 0. For Comment questions it writes question.Comment into every option and
        /// then clears it. Returns this for chaining.
        /// </summary>
        public AuditDto FillComments()
        {
            if (AuditFormQuestions != null && AuditFormQuestions.Any())
            {
                for (int i = 0; i < AuditFormQuestions.Count; i++)
                {
                    var question = AuditFormQuestions[i];
                    question.RatedValue = question.InternalRatedValue.Value;
                    if (question.Type == QuestionType.Comment)
                    {
                        foreach (var item in question.AuditFormOptions)
                        {
                            item.Comment = question.Comment;
                        }
                        question.Comment = string.Empty;
                    }
                }
            }
            return this;
        }
    }
}
