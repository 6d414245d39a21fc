/*
 * Holds one process-wide score that every spawner and the UI read and change. Calculate adds 1 for
 * AllyG and 2 for AllyY, and subtracts 3 for Enemy.
 */
namespace Assets.Scripts.Helpers
{
    public enum PointsType { Enemy, AllyG, AllyY }
    
    public static class ScoreHelper
    {
        private static int pointForAllyG = 1;
        private static int pointForAllyY = 2;
        private static int pointForEnemy = -3;
        /// <summary>
        /// Static, so it survives scene loads until something resets it.
        /// </summary>
        public static int points;

        public static void Calculate(PointsType type)
        {
            if (type == PointsType.AllyG)
            {
                points += pointForAllyG;
                return;
            }
            
            if (type == PointsType.AllyY)
            {
                points += pointForAllyY;
                return;
            }
            
            if (type == PointsType.Enemy)
            {
                points += pointForEnemy;
                return;
            }
        }
    }
}
