/*
 * Reads a user's activity tracks and turns each one into display text through the application that
 * recorded it, found in LorveRelAppPool by assembly and class name.
 */
using System;
using System.Linq;
using LorveRel.Data;
using LorveRel.Api;
using System.Data.Linq;
using System.Linq.Expressions;

namespace LorveRel.BusinessRules
{
    public class TrackRules
    {
        public LorveRelDataContext m_DataContext
        {
            get { return LorveRelDataContext.Instance; }
        }

        public static TrackRules Instance = new TrackRules(); 

        private TrackRules(){}

        public object GetTrackByUserId(string userId, int count)
        {
            User user = UserRules.Instance.GetUserByUserId(userId);
            // The user is looked up once, so every row carries that user's name. The query is
            // deferred and runs, newest first with Take applied, when the caller enumerates it.
            var result = m_DataContext.Tracks.Where(t => t.UserApplication.UserId == userId).OrderByDescending(t => t.TrackDateTime).Select(t => new { fullname = user.FullName, userId = user.UserId, text = GetTrackText(t), time = t.TrackDateTime });
            
            return result.Take(count);
        }

        private string GetTrackText(Track track)
        {
            LorveRelApplication app = LorveRelAppPool.Instance.GetApplication(track.UserApplication.Application.AssemblyName, track.UserApplication.Application.ClassName);
            if (app != null)
            {
                // TrackContent holds parameters joined by "#####". Empty entries are kept, so
                // "a##########b" yields three parameters.
                string[] paras = track.TrackContent.Split(new string[] { "#####" }, StringSplitOptions.None);
                return app.GetTrackText(track.TrackType, paras);
            }
            else
                return "";
        }
    }
}
