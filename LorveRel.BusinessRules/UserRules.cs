/*
 * Provides the business operations for the signed-in member of a web site: it reads the member's
 * id from the ASP.NET session, loads and edits that member's rows through one shared LINQ to SQL
 * data context, and records profile edits as daily tracks through ApiHelper. Most public methods
 * start from GetCurrentUserId, so they need a live HttpContext whose session holds "UserId", or
 * they throw. Writers queue their inserts or property changes on the shared context and then call
 * SubmitChanges once, so every change made since the last submit is saved together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveRel.Data;
using System.Web;
using System.Web.UI.WebControls;
using WindowsLive;
using LorveRel.SystemApps;


namespace LorveRel.BusinessRules
{
    /// <summary>
    /// Singleton: the constructor is private and callers go through Instance.
    /// </summary>
    public class UserRules
    {
        private static UserRules _instance;
        public static UserRules Instance
        {
            get
            {
                // The instance is made on the first read of Instance and that same object is
                // returned on every later read.
                if (_instance == null)
                {
                    _instance = new UserRules();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Every read goes back to LorveRelDataContext.Instance, so all methods here track and
        /// submit changes on the same context that the rest of the program uses.
        /// </summary>
        public LorveRelDataContext m_DataContext { get { return LorveRelDataContext.Instance; } }

        private UserRules()
        {
        }

        /// <summary>
        /// True only when there is a current HTTP request and its session holds a non-null
        /// "UserId"; the value itself is not checked.
        /// </summary>
        public bool IsCurrentUserLogined
        {
            get
            {
                if (HttpContext.Current == null)
                {
                    return false;
                }
                else if (HttpContext.Current.Session["UserId"] == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when the "webauthtoken" cookie is missing, its value
        /// is empty, or ProcessToken gives no user; otherwise it returns that user's Id.
        /// </summary>
        private string GetUserIdFromCookie()
        {
            string userid = "";
            HttpRequest current_request = HttpContext.Current.Request;
            HttpCookie webauthtoken = current_request.Cookies["webauthtoken"];
            if (webauthtoken != null)
            {
                string strToken = webauthtoken.Value;
                if (!String.IsNullOrEmpty(strToken))
                {
                    WindowsLive.WindowsLiveLogin.User user = ApplicationSettings.WindowsLiveLogin.ProcessToken(strToken);
                    if (user != null)
                    {
                        userid = user.Id;
                    }
                }
            }
            return userid;
        }

        /// <summary>
        /// Throws a plain Exception when there is no request or no session "UserId", so callers
        /// that may run for anonymous visitors should test IsCurrentUserLogined first.
        /// </summary>
        public string GetCurrentUserId()
        {
            if (!IsCurrentUserLogined)
            {
                throw new Exception("User didn't login yet.");
            }
            return HttpContext.Current.Session["UserId"].ToString();
        }

        public User GetCurrentUser()
        {
            // SingleOrDefault gives null when no row has this id and throws if more than one row
            // does.
            User user = (from u in m_DataContext.Users where u.UserId == GetCurrentUserId() select u).SingleOrDefault();
            if (user == null)
            {
                HttpContext context = HttpContext.Current;
                // A signed-in visitor with no User row has not registered yet, so the request is
                // sent to the registration page and the response is ended.
                context.Response.Redirect("/home/registration.aspx");
                context.Response.End();
            }
            return user;
        }

        /// <summary>
        /// Same lookup as GetCurrentUser but with no redirect: returns the User row, or null when
        /// the signed-in visitor has no row.
        /// </summary>
        public User IsUserRegisted()
        {
            return (from u in m_DataContext.Users where u.UserId == GetCurrentUserId() select u).SingleOrDefault();
        }

        public void UpdateUserLoginInfomation()
        {
            User user = GetCurrentUser();
            user.LastLoginDateTime = DateTime.Now;
            user.LastLoginIp = HttpContext.Current.Request.UserHostAddress;
            // A null count becomes 1, and any other value goes up by one, so 4 becomes 5.
            user.VisitTotal = user.VisitTotal == null ? 1 : user.VisitTotal + 1;
            // ContinueOnConflict makes LINQ to SQL try every pending update and report all
            // conflicts together after the batch, rather than stopping at the first one.
            this.m_DataContext.SubmitChanges(System.Data.Linq.ConflictMode.ContinueOnConflict);
        }
        
        public void InsertUserBasicInfo(string name, string email, bool gender, DateTime birthday, string ft, string description)
        {
            // The new row takes its key from the session, so it belongs to whoever is signed in.
            User user = new User
            {
                UserId = GetCurrentUserId(),
                FullName = name,
                Email = email,
                Gender = gender,
                Birthday = birthday,
                FavoriteTechnical = ft,
                Description = description,
                RegistionDateTime = DateTime.Now,
            };
            m_DataContext.Users.InsertOnSubmit(user);
            //添加默认应用列表
            foreach (Application app in ApplicationRules.Instance.GetAllDefaultApplication())
            {
                // Each default application is linked through its entity reference; the link rows
                // and the user row are saved together by the single SubmitChanges below.
                UserApplication userApp = new UserApplication
                {
                    Application = app,
                    User = user
                };
                m_DataContext.UserApplications.InsertOnSubmit(userApp);
            }
            m_DataContext.SubmitChanges();
        }
       

        public bool EmailUnique(string email)
        {
            var query = from u in m_DataContext.Users where u.Email.ToString().Trim() == email.ToString().Trim() select u;
            if (query.Count() > 0)
            {
                return false;
            }
            return true;
        }

        public bool EmailUniqueExceptSelf(string email)
        {
            // Leaves out the signed-in member's own row, so keeping one's current address during
            // an edit still counts as unique.
            var query = from u in m_DataContext.Users where u.Email.ToString().Trim() == email.ToString().Trim() && u.UserId != GetCurrentUserId() select u;
            if (query.Count() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// FullName is not among the fields this method changes.
        /// </summary>
        public void UpdateUserBasicInfo(string email, bool gender, DateTime birthday, string ft, string description)
        {
            User user = GetCurrentUser();
            user.Email = email;
            user.Gender = gender;
            user.Birthday = birthday;
            user.FavoriteTechnical = ft;
            user.Description = description;
            // Edit-track type 2 marks a change to basic info; the track is recorded before the
            // user changes are submitted.
            this.AddUserEditInfoTrack(user.UserId, 2);
            m_DataContext.SubmitChanges();
        }

        public void AddUserImageUpdateTrack(string userId)
        {
            string imgUrl = ApiHelper.Instance.GetUserLogoUrl(userId);
            string linkUrl = ApiHelper.Instance.GetUserHomepageLink(userId);
            // Track type 1 under FriendApplication carries two values, the homepage link first and
            // then the logo URL.
            ApiHelper.Instance.UpdateTodayTrack(userId, typeof(FriendApplication), 1, new string[] { linkUrl, imgUrl });

        }

        /// <summary>
        /// In this file the type codes are 2 for basic info, 3 for detail info and 4 for contact
        /// info; these tracks carry no extra values.
        /// </summary>
        public void AddUserEditInfoTrack(string userId, int type)
        {
            ApiHelper.Instance.UpdateTodayTrack(userId, typeof(FriendApplication), type, new string[0]);
        }

        public void UpdateCurUserImageSrc()
        {
            User user = GetCurrentUser();
            // The file name comes only from the user id, for example "abc" gives "abc.png", so
            // each new upload reuses the same name.
            user.PhotoFileName = user.UserId + ".png";
            this.AddUserImageUpdateTrack(user.UserId);
            m_DataContext.SubmitChanges();
        }

        public string GetUserIdByUserName(string UserName)
        {
            var query = from u in m_DataContext.Users where u.FullName == UserName select u;
            // Null when no member has this exact full name. If several members share the
            // name, whichever row the query returns first is used.
            return query.Select(u => u.UserId).FirstOrDefault();
        }

        public IEnumerable<Province> GetProvinces()
        {
            // Returns the query itself; the database is read only when the caller enumerates it.
            return from pro in m_DataContext.Provinces select pro;
        }

        public IEnumerable<City> GetCitiesByProvinceId(int provinceid)
        {
            return from city in m_DataContext.Cities where city.ProvinceId == provinceid select city;
        }

        /// <summary>
        /// Stores the lookup choices as raw id columns, whereas UpdateUserDetailInfo sets them
        /// through dictionary entities; cityid is not stored on the detail row but on the User row.
        /// </summary>
        public void InsertUserDetailInfo(int edubackground, int workexperience, string companyname, int companytype, int industrytype, int companyscale, string companyaddress, string department, int title, string postcode, int cityid, string blog)
        {
            UsersDetail userdetail = new UsersDetail
            {
                UserId = GetCurrentUserId(),
                EduBackground = edubackground,
                WorkExperience = workexperience,
                CompanyName = companyname,
                CompanyTypeId = companytype,
                IndustryTypeId = industrytype,
                CompanyScale = companyscale,
                CompanyAddress = companyaddress,
                Department = department,
                TitleId = title,
                PostCode = postcode,
                BlogAddress = blog
            };
            m_DataContext.UsersDetails.InsertOnSubmit(userdetail);
            User user = GetCurrentUser();
            // GetCityByCityId gives null for an unknown id, which would set the member's city to
            // null.
            user.City = GetCityByCityId(cityid);

            this.AddUserEditInfoTrack(user.UserId, 3);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// Expects a detail row for the signed-in member; UserDetailInfoExisted reports whether one
        /// exists.
        /// </summary>
        public void UpdateUserDetailInfo(int edubackground, int workexperience, string companyname, int companytype, int industrytype, int companyscale, string companyaddress, string department, int title, string postcode, int cityid, string blog)
        {
            var query = from ud in m_DataContext.UsersDetails where ud.UserId == GetCurrentUserId() select ud;
            UsersDetail userdetail = query.SingleOrDefault();
            // Each lookup argument is resolved to its Dictionary row; the numbered association
            // properties map as follows: edubackground to Dictionary3, workexperience to
            // Dictionary4, companytype to Dictionary, industrytype to Dictionary1, companyscale to
            // Dictionary5 and title to Dictionary2.
            userdetail.Dictionary3 = GetDictionarybyDictionaryId(edubackground);
            userdetail.Dictionary4 = GetDictionarybyDictionaryId(workexperience);
            userdetail.CompanyName = companyname;
            userdetail.Dictionary = GetDictionarybyDictionaryId(companytype);
            userdetail.Dictionary1 = GetDictionarybyDictionaryId(industrytype);
            userdetail.Dictionary5 = GetDictionarybyDictionaryId(companyscale);
            userdetail.CompanyAddress = companyaddress;
            userdetail.Department = department;
            userdetail.Dictionary2 = GetDictionarybyDictionaryId(title);
            userdetail.PostCode = postcode;
            userdetail.BlogAddress = blog;
            User user = GetCurrentUser();
            user.City = GetCityByCityId(cityid);

            this.AddUserEditInfoTrack(user.UserId, 3);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// Returns null when no dictionary row has this id.
        /// </summary>
        private Dictionary GetDictionarybyDictionaryId(int did)
        {
            var query = from dic in m_DataContext.Dictionaries where dic.DictionaryId == did select dic;
            return query.SingleOrDefault();
        }

        public City GetCityByCityId(int cityid)
        {
            var query = from city in m_DataContext.Cities where city.CityId == cityid select city;
            return query.SingleOrDefault();
        }

        /// <summary>
        /// True when at least one detail row exists for the given id; any id can be checked, not
        /// just the signed-in member's.
        /// </summary>
        public bool UserDetailInfoExisted(string userid)
        {
            var query = from ud in m_DataContext.UsersDetails where ud.UserId == userid select ud;
            if (query.Count() > 0)
            {
                return true;
            }
            return false;
        }

        public bool UserContactInfoExisted(string userid)
        {
            var query = from uc in m_DataContext.UsersContacts where uc.UserId == userid select uc;
            if (query.Count() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expects cityid to match a city; the province is reached through the city's association.
        /// </summary>
        public Province GetProvinceByCityId(int cityid)
        {
            var query = from c in m_DataContext.Cities where c.CityId == cityid select c;
            var city = query.SingleOrDefault();
            return city.Province;
        }

        /// <summary>
        /// Unlike GetCurrentUser, this returns null for an unknown id instead of redirecting.
        /// </summary>
        public User GetUserByUserId(string userid)
        {
            var query = from u in m_DataContext.Users where u.UserId == userid select u;
            return query.SingleOrDefault();
        }

        public void InsertUserContactInfo(string qq, string msn, string phone, string mobilephone, string fax)
        {
            UsersContact usercontact = new UsersContact
            {
                UserId = GetCurrentUserId(),
                QQ = qq,
                MSN = msn,
                Phone = phone,
                MobilePhone = mobilephone,
                Fax = fax
            };
            m_DataContext.UsersContacts.InsertOnSubmit(usercontact);
            // _instance is the same object as this, so the id is again read from the session.
            this.AddUserEditInfoTrack(_instance.GetCurrentUserId(), 4);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// Expects a contact row for the signed-in member; UserContactInfoExisted reports whether
        /// one exists.
        /// </summary>
        public void UpdateUserContactInfo(string qq, string msn, string phone, string mobilephone, string fax)
        {
            var query = from uc in m_DataContext.UsersContacts where uc.UserId == GetCurrentUserId() select uc;
            UsersContact usercontact = query.SingleOrDefault();
            usercontact.QQ = qq;
            usercontact.MSN = msn;
            usercontact.Phone = phone;
            usercontact.MobilePhone = mobilephone;
            usercontact.Fax = fax;
            this.AddUserEditInfoTrack(_instance.GetCurrentUserId(), 4);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// The settings string is stored exactly as passed, with no parsing, and no edit track is
        /// recorded.
        /// </summary>
        public void UpdateUserPrivacySetting(string privacySettings)
        {
            User user = GetCurrentUser();
            user.PrivacySettings = privacySettings;
            m_DataContext.SubmitChanges();
        }
      
    }
}
