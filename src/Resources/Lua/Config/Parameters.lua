-- The game's tunable numbers, read as globals by SystemConfig.

-- Crew skills: the experience each skill level costs, level 1 first.
PILOT_SKILL_LEVEL_EXP = { 1000, 2000, 4000, 8000, 16000, 32000, 64000 }

-- Crew proficiency: what speeding it up costs, by tank level (index), and the share added to the
-- main properties below 75 % and below 100 % proficiency.
PILOT_PROFICIENCY_COST = {
    { coin = 1000, gold = 10 }, { coin = 2000, gold = 20 }, { coin = 4000, gold = 40 },
    { coin = 8000, gold = 80 }, { coin = 16000, gold = 160 }, { coin = 32000, gold = 320 },
    { coin = 64000, gold = 640 }, { coin = 128000, gold = 1280 }, { coin = 256000, gold = 2560 },
    { coin = 512000, gold = 5120 },
}
PILOT_PROFICIENCY_50_EFFECT = -0.2
PILOT_PROFICIENCY_75_EFFECT = -0.1

-- Weekly rank rewards (wins, kills) and the clans' monthly ones: entries {first rank, last rank,
-- MailReward id}.
RANK_REWARD_WEEK_WIN = { { 1, 1, 1 }, { 2, 3, 2 }, { 4, 10, 3 } }
RANK_REWARD_WEEK_KILL = { { 1, 1, 1 }, { 2, 3, 2 }, { 4, 10, 3 } }
ClansRankRewards = { { 1, 1, 4 }, { 2, 5, 5 } }

-- Reward boxes: the gold that opens the large (2) and the huge (3) box before its timer has run out.
ContainerOpenType2Price = 50
ContainerOpenType3Price = 150

-- Clans: how many members may hold each of the middle ranks (sergeant, corporal).
ClansZhongShiMaxNum = 5
ClansXiaShiMaxNum = 10

-- Exchange: the coin one gold buys, and the tank experience one gold turns into global experience.
GoldExchangeCoinRatio = 400
GlobalExpChangeLocalExp = 40

-- The fire button's hard press (3D Touch): the press strength, in percent of the most the screen
-- reads, that fires.
EffortsMin = 30
EffortsMax = 80

-- Tanks: a DamageRate below this may start a battle. 0 is an undamaged tank; 1..100 is the damage
-- percent of one waiting for its repair (a larger DamageRate is the repair's end time).
DAMAGERATE = 1
