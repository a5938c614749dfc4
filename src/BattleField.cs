using System.Collections.Generic;
using UnityEngine;
using Unity.Mathematics;
using Unity.Jobs;
using Unity.Collections;
using Unity.Burst;

//Класс, создающий потенциал. Небольшой обзор кода потенциала:
//Сам потенциал основан на том, что каждый обьект поля создаёт гауссову сферу/эллипс во все стороны
//Однако были сделаны видоизменения для улучшения поведения кораблей
//Так сфера вокруг урона смещена далеко вперёд - что лучше было бы бежать в тыл врагам, чем прятаться за астероидами
//С другой стороны, сфера у кораблей растянута по прицелу вперед, итого у корабля есть большой потенциал по бокам, а не только позади

public class BattleField
{

    //Я для данного проекта опробовал написанный код, не уверен что у него будет особый результат
    //Однако, при большом количестве обьектов потенциала, его можно распараллелить, чтобы сэкономить время нескольких Тик-Обновлений


    //Материалы GetComponent очень медленны, поэтому решил хранить списки.
    //Это актуально только для кораблей, так как они двигаются. Всё остальное по-моему не двигается.
    public List<Entity> Enemies = new List<Entity>();
    public List<Entity> Friends = new List<Entity>();
    public List<Entity> Decorations = new List<Entity>();
    public List<SpaceBase> Bases = new List<SpaceBase>();


    //Часть связанная с Джобами, то есть параллельными задачами. Что это такое и как оно работает тут( 
    //https://docs.unity3d.com/Manual/JobSystem.html )

    //Этот массив результат работы джоба
    NativeArray<float2> output;
    //Джоб (хранится тут для дебага)
    public GradientJob jobPot;
    //Вектор градиента, последняя вычислённая версия
    public Vector2 LastGradient;
    //Хэндл текущего джоба
    public JobHandle jobHandle;
    //Был ли первый джоб исполнен
    private bool firstJobDone = false;

    public BattleField(BattleMode Main)
    {
        UpdateLists(Main);
    }

    //Экстремум G(dist)=-e^(-(dist/10-MaxDist/10)(dist/20-MaxDist/10))
    private static float KeepPotential(float dist, float MaxDist)
    {
        // Below 1.5 times MaxDist the Gaussian term applies; beyond it the potential decays as
        // -100/dist. With MaxDist 15 the switch is at 22.5, where the Gaussian gives about
        // -e^(-0.84) ≈ -0.43 and -100/22.5 ≈ -4.4, so the two pieces do not meet.
        if(dist < 1.5f * MaxDist)
        {
            //Гауссовый потенциал
            return -Mathf.Exp(-(dist / 10 - MaxDist / 10) * (dist / 20 - MaxDist / 10));
        }
        //Исчезает при удалении
        return -100 / dist;
    }

    //Экстремум F(dist)=e^(-(dist/MaxDist)(dist/MaxDist))
    private static float EvadePotential(float dist, float MaxDist)
    {
        //Гауссовый потенциал
        return Mathf.Exp(-dist / MaxDist * dist / MaxDist);
    }

    /// <summary>
    /// Always returns zero; the result arrives later through output and jobHandle. Pos must hold at
    /// least four points, and only the first four are sent. Every TempJob array built here is
    /// released by the job itself through DeallocateOnJobCompletion.
    /// </summary>
    public Vector2 JobGradient(float2[] Pos, BattleMode mode, float MaxEnemyDist = 15, float SpreadAngle = 3)
    {
        //Начало сбора информации об обьектах
        NativeArray<float2> PosJob = new NativeArray<float2>(4, Allocator.TempJob);
        PosJob[0] = new float2(Pos[0].x, Pos[0].y);
        PosJob[1] = new float2(Pos[1].x, Pos[1].y);
        PosJob[2] = new float2(Pos[2].x, Pos[2].y);
        PosJob[3] = new float2(Pos[3].x, Pos[3].y);
        NativeArray<float2> enemies = new NativeArray<float2>(Enemies.Count, Allocator.TempJob);
        NativeArray<float2> enemiesdir = new NativeArray<float2>(Enemies.Count, Allocator.TempJob);
        NativeArray<float2> friends = new NativeArray<float2>(Friends.Count, Allocator.TempJob);
        NativeArray<float2> friendsdir = new NativeArray<float2>(Friends.Count, Allocator.TempJob);
        NativeArray<float2> decor = new NativeArray<float2>(Decorations.Count, Allocator.TempJob);
        NativeArray<float> decorrad = new NativeArray<float>(Decorations.Count, Allocator.TempJob);


        for (int i = 0; i < Enemies.Count; i++)
        {
            // A destroyed enemy is moved far away, as a destroyed friend is below.
            if (Enemies[i] == null)
            {
                enemies[i] = new float2(100000000, 10000000);
                enemiesdir[i] = new float2(1, 0);
                continue;
            }
            enemies[i] = new float2(Enemies[i].transform.position.x, Enemies[i].transform.position.y);
            enemiesdir[i] = new float2(Enemies[i].transform.up.x, Enemies[i].transform.up.y);
        }
        for (int i = 0; i < Friends.Count; i++)
        {
            // A destroyed friend is moved far away with a unit direction so its slot keeps the
            // array length matching Friends.Count.
            if (Friends[i] == null)
            {
                friends[i] = new float2(100000000, 10000000);
                friendsdir[i] = new float2(1, 0);
                continue;
            }
            friends[i] = new float2(Friends[i].transform.position.x, Friends[i].transform.position.y);
            friendsdir[i] = new float2(Friends[i].transform.up.x, Friends[i].transform.up.y);
        }
        for (int i = 0; i < Decorations.Count; i++)
        {
            decor[i] = new float2(Decorations[i].transform.position.x, Decorations[i].transform.position.y);
            // Effective radius is the collider radius times the x scale of the first child, so
            // each decoration needs a CircleCollider2D and at least one child.
            decorrad[i] = Decorations[i].GetComponentInChildren<CircleCollider2D>().radius * Decorations[i].transform.GetChild(0).localScale.x;
        }
        // Persistent, not TempJob, because the result is read after the job completes; it is
        // released in GetAlignedGradient once read, or in the finalizer.
        output = new NativeArray<float2>(1, Allocator.Persistent);
        //Конец сбора информации об обьектах
        //Создание джоба
        GradientJob job = new GradientJob
        {
            MaxEnemyDist = MaxEnemyDist,
            SpreadAngle = SpreadAngle,
            Pos = PosJob,
            Enemies = enemies,
            EnemiesDir = enemiesdir,
            Friends = friends,
            FriendsDir = friendsdir,
            Decorations = decor,
            DecorationsRad = decorrad,
            Output = output,
        };

        // Scheduled without Complete; GetAlignedGradient polls IsCompleted on later calls.
        jobHandle = job.Schedule();
        jobPot = job;

        return Vector2.zero;
    }

    //Возвращает потенциал в конкретной точке
    //MaxEnemyDist - дистанция старта потенциала вокруг врагов
    public float GetPotential(Vector3 Pos, BattleMode mode, float MaxEnemyDist = 15, float SpreadAngle = 3)
    {
        //Начало инициализации нужных переменных
        float Potential = 0;
        bool ObjDestroyed = false;
        //Итерация по врагам
        foreach (Entity enemy in Enemies)
        {
            if (enemy == null)
            {
                // One destroyed enemy stops the whole enemy pass, so enemies after it add nothing
                // to this call. The lists are then rebuilt below.
                ObjDestroyed = true;
                break;
            }
            //Расстояние до врага
            float dist = Vector3.Distance(enemy.transform.position, Pos);
            Potential += KeepPotential(dist, MaxEnemyDist);

            // Reuses dist as the perpendicular distance from Pos to the enemy's forward line,
            // measured along its right axis.
            dist = Mathf.Abs(Vector2.Dot(enemy.transform.position - Pos, enemy.transform.right));
            ShootStruct shooting = ShootPotential(Pos, enemy);
            Potential += 5 * shooting.potential;

            if (shooting.canShoot)
            {
                // Adds the forward-facing term only when no decoration blocks the line. The cosine
                // is positive in front of the enemy and negative behind it.
                Potential += 5 * EvadePotential(dist, SpreadAngle) * Mathf.Cos(Mathf.Deg2Rad * Vector2.Angle(Pos - enemy.transform.position, enemy.transform.up));
            }
            foreach (Entity friend in Friends)
            {
                if (friend == null)
                {
                    ObjDestroyed = true;
                    break;
                }
                // Adds the evade term once for each friend closer to Pos than this enemy. A
                // destroyed friend also ends the enemy pass through ObjDestroyed.
                if (Vector3.Distance(friend.transform.position, Pos) < Vector3.Distance(Pos, enemy.transform.position))
                {
                    Potential += EvadePotential(dist, SpreadAngle);
                }
            }
            if (ObjDestroyed) { break; }
        }
        if (ObjDestroyed)
        {
            //Кораблик умер!
            UpdateLists(mode);
        }
        foreach (Entity decoration in Decorations)
        {
            //Это добавит гладкости
            Potential += 3 * EvadePotential(Vector3.Distance(decoration.transform.position, Pos), 10);
        }
        foreach (SpaceBase spaceBase in Bases)
        {
            //Избегаем, не уверен насколько это правильно (только в одну сторону)
            Potential += EvadePotential(Vector3.Distance(spaceBase.transform.position, Pos), 20);
        }

        //Конец вычисления потенциала


        //Отрицательный потенциал. Мы хоть и ищем экстремумы, однако наш поиск направлен на минимизацию потенциала, а не на его экстремизацию


        return -Potential;
    }
    //Вычисляет может ли корабль стрелять по прямой и потенциал врагов в непосредственном окружении
    public ShootStruct ShootPotential(Vector3 pos, Entity targ)
    {
        //Начало вычислений
        ShootStruct result = default(ShootStruct);
        // Starts as shootable; any decoration crossing the line of fire turns it off.
        result.canShoot = true;
        //Итерация по препятствиям
        foreach (Entity decoration in Decorations)
        {
            float rad = decoration.GetComponentInChildren<CircleCollider2D>().radius * decoration.transform.GetChild(0).localScale.x;

            Vector3 ra = decoration.transform.position - pos;
            Vector3 ra2 = targ.transform.position - pos;

            float ang = Vector2.SignedAngle(ra2, ra);
            //Если "а" в сторону цели не направлено
            if (ra.magnitude > ra2.magnitude || Mathf.Cos(ang * Mathf.Deg2Rad) < 0) { continue; }


            //Расстояние до луча прицела
            float dist = Vector2.Distance(pos + ra2.normalized * ra.magnitude * Mathf.Cos(ang * Mathf.Deg2Rad), decoration.transform.position);

            if (dist < rad)
            {
                result.canShoot = false;
            }

            // Every decoration ahead adds to the potential, blocking or not; a zero radius divides
            // by zero.
            result.potential += Mathf.Exp(-dist / rad * dist / rad);
        }
        return result;
    }

    //Выдаёт градиент потенциала
    public Vector2 GetAlignedGradient(BattleMode mode, float deltaX = 0.2f, float MaxEnemyDist = 15, float SpreadAngle = 10)
    {
        Entity Main = mode.MainController.person.Container.HostEntity;
        float2[] Points = new float2[4];
        // Samples points half of deltaX either side along right and up; with deltaX 0.2 each
        // sample sits 0.1 from the centre, so the two differences span 0.2.
        Vector2 Right = Main.transform.position + Main.transform.right * deltaX / 2;
        Vector2 Left = Main.transform.position - Main.transform.right * deltaX / 2;
        Vector2 Up = Main.transform.position + Main.transform.up * deltaX / 2;
        Vector2 Down = Main.transform.position - Main.transform.up * deltaX / 2;
        Points[0] = Right;
        Points[1] = Left;
        Points[2] = Up;
        Points[3] = Down;
        // The first call only schedules the job and returns LastGradient, which is still zero.
        if (!firstJobDone)
        {
            //Первоначальное заполнение
            JobGradient(Points, mode, MaxEnemyDist, SpreadAngle);
            firstJobDone = true;
            return LastGradient;
        }
        else
        {
            //Есть джоб - надо применить
            if (jobHandle.IsCompleted)
            {
                // Complete is still needed after IsCompleted before output can be read and
                // disposed.
                jobHandle.Complete();
                LastGradient = output[0];
                output.Dispose();
                //Запускаем новый джоб и возвращаем текущий результат
                JobGradient(Points, mode, MaxEnemyDist, SpreadAngle); 
            }
        }
        // Until a new job finishes, the last result is returned scaled again, so the gradient lags
        // by at least one job.
        return -LastGradient / deltaX;
    }

    public void UpdateLists(BattleMode mode)
    {
        Enemies.Clear();
        Friends.Clear();
        Decorations.Clear();
        Bases.Clear();
        Entity Main = mode.MainController.person.Container.HostEntity;
        // Only entities within 150 units of the controlled entity are collected.
        List<Entity> entities = Core.Main.GetEntitiesInRadius(Main.transform.position, 150);
        //Вычисление встреченных обьектов
        foreach (Entity entity in entities)
        {
            
            //Я себя очевидно не ищу
            if (entity == Main) { continue; }
            if(entity is Decoration) Decorations.Add(entity);
            if (entity is SpaceBase) Bases.Add(entity as SpaceBase);
            // The type checks do not exclude one another; a ship that is also a decoration or base
            // would land in several lists.
            if (!(entity is Ship)) continue; Ship ent = entity as Ship;
            //Ищем врагов
            if (mode.Enemies.Contains(entity))
            {
                Enemies.Add(ent);
            }
            else
                Friends.Add(ent);
        }
    }

    [BurstCompile]
    public struct GradientJob : IJob
    {
        [DeallocateOnJobCompletion] public NativeArray<float2> Pos;
        [DeallocateOnJobCompletion] public NativeArray<float2> Enemies;
        [DeallocateOnJobCompletion] public NativeArray<float2> EnemiesDir;
        [DeallocateOnJobCompletion] public NativeArray<float2> Friends;
        [DeallocateOnJobCompletion] public NativeArray<float2> FriendsDir;
        [DeallocateOnJobCompletion] public NativeArray<float2> Decorations;
        [DeallocateOnJobCompletion] public NativeArray<float> DecorationsRad;
        /// <summary>
        /// The attribute on these plain floats releases nothing.
        /// </summary>
        [DeallocateOnJobCompletion] public float MaxEnemyDist;
        [DeallocateOnJobCompletion] public float SpreadAngle;
        /// <summary>
        /// Not auto-deallocated, because the caller reads it after completion.
        /// </summary>
        public NativeArray<float2> Output;

        public static float Magnitude(float2 vec)
        {
            return math.sqrt(vec.x * vec.x + vec.y * vec.y);
        }
        public static float DistanceSqr(float2 vec1, float2 vec2)
        {
            float2 res = vec1 - vec2;
            return res.x * res.x + res.y * res.y;
        }
        //Экстремум G(dist)=-e^(-(dist/10-MaxDist/10)(dist/20-MaxDist/10))
        public static float KeepPotential(float dist, float MaxDist)
        {
            //Гауссовый потенциал
            return -math.exp(-(dist / 10 - MaxDist / 10) * (dist / 20 - MaxDist / 10));
        }
        //Экстремум F(dist)=e^(-(dist/MaxDist)(dist/MaxDist))
        public static float EvadePotential(float dist, float MaxDist)
        {
            //Гауссовый потенциал
            return math.exp(-dist / MaxDist * dist / MaxDist);
        }
        public static float CosAngle(float2 vec1, float2 vec2)
        {
            // Returns NaN if either vector has zero length.
            return math.dot(vec1, vec2) / (Magnitude(vec1) * Magnitude(vec2));
        }
        //Может ли стрелять врагу в таком положении
        public bool CanShoot(float2 enemy, float2 main_pos)
        {//Может ли корабль стрелять по прямой и потенциал врагов в непосредственном окружении
            
            bool CanShoot = true;
            //Итерация по препятствиям
            for (int i = 0; i < Decorations.Length; i++)
            {
                float rad = DecorationsRad[i];
                float2 ra = Decorations[i] - main_pos;
                float2 ra2 = enemy - main_pos;

                float r1 = Magnitude(ra), r2 = Magnitude(ra2);
                float cos0 = CosAngle(ra2, ra);

                //Если "а" в сторону цели не направлено
                if (r1 > r2 || cos0 < 0) { continue; }

                //Расстояние до луча прицела
                float dist = DistanceSqr(main_pos + ra2 / r2 * r1 * cos0, Decorations[i]);

                // dist here is squared, so it is compared with the squared radius.
                if (dist < rad * rad)
                {
                    CanShoot = false;
                }
            }
            return CanShoot;
        }

        public float ShootPotential(float2 enemy, float2 main_pos)
        {//Возвращает потенциал стрельбы
            float pot = 0;
            //Итерация по препятствиям
            for (int i = 0; i < Decorations.Length; i++)
            {
                float rad = DecorationsRad[i];
                float2 ra = Decorations[i] - main_pos;
                float2 ra2 = enemy - main_pos;

                float r1 = Magnitude(ra), r2 = Magnitude(ra2);
                float cos0 = CosAngle(ra2, ra);

                //Если "а" в сторону цели не направлено
                if (r1 > r2 || cos0 < 0) { continue; }

                //Расстояние до луча прицела
                float dist = DistanceSqr(main_pos + ra2 / r2 * r1 * cos0, Decorations[i]);

                // Uses the squared distance in the same Gaussian form, so it falls off faster than
                // ShootPotential in BattleField.
                pot += math.exp(-dist / rad * dist / rad);
            }
            return pot;
        }
        public float EnemyPotential(float2 enemy, float2 enemydir, float2 main_pos)
        {
            float potential = 0;
            //Расстояние до врага
            float dist = Magnitude(main_pos - enemy);
            potential += KeepPotential(dist, MaxEnemyDist);

            // Perpendicular distance to the enemy's forward line, with (-y, x) as its right
            // vector.
            dist = math.abs(math.dot(enemy - main_pos, new float2(-enemydir.y, enemydir.x)));

            potential += ShootPotential(enemy, main_pos);

            if (CanShoot(enemy, main_pos))
                potential += 2 * EvadePotential(dist, SpreadAngle) * CosAngle(main_pos - enemy, enemydir);
            return potential;
        }
        public void Execute()
        {
            //Переменная хранит 4 точки (смещаем основную точку для вычисления производной)
            NativeArray<float> Potentials = new NativeArray<float>(4, Unity.Collections.Allocator.Temp);
            Potentials[0] = 0; Potentials[1] = 0; Potentials[2] = 0; Potentials[3] = 0;

            // Sums the enemy potential at each of the four sample points.
            for(int i = 0; i < 4; i++)
            for (int k = 0; k < Enemies.Length; k++)
            {
                Potentials[i] += EnemyPotential(Enemies[k], EnemiesDir[k], Pos[i]);
            }
            // x is the difference along right (Pos[0] minus Pos[1]) and y along up (Pos[2] minus
            // Pos[3]), in the ship's local frame.
            Output[0] = new float2(Potentials[0] - Potentials[1], Potentials[2] -Potentials[3]);
            Potentials.Dispose();
        }

    }

    public struct ShootStruct
    {
        public float potential;
        public bool canShoot;
    }

    ~BattleField()
    {
        // Releases output if a job was scheduled but never read back.
        if (output.IsCreated)
            output.Dispose();
    }
}
