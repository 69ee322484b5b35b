/*
 * Holds one skill as a SkillCode and SkillDescription pair through plain get/set properties with
 * no validation, so both stay null until assigned and any string, including an empty one, is
 * accepted.
 */
using eInfra.Logging;
using System.Web;

namespace MELNELIN.eService.eScheduler
{
    public class EmployeeSkillsetBO
    {
        private const string CLASS_NAME = "EmployeeSkillsetBO";
        private string _Skill_Code;
        private string _Skill_Description;
        private string METHOD_NAME = string.Empty;  

        public EmployeeSkillsetBO()
        {
            
        }

        public string SkillCode
        {
            set { _Skill_Code = value; }
            get { return _Skill_Code; }
        }

        public string SkillDescription
        {
            set { _Skill_Description = value; }
            get { return _Skill_Description; }
        }

    }
}
