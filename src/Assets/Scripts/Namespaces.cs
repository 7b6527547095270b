// 名前空間の置き場
// 旧バージョンのスクリプトがusingしているが、今はクラスを持たない名前空間。
namespace UtilBebug {}
namespace TalneLinCore {}
namespace ExtendUtility {}
namespace Contents {}
namespace zenvelia.resman {}
namespace jp.co.lanvivia.physics.manager {}
namespace jp.co.lanvivia.physics.client.layer {}
namespace jp.co.lanvivia.physics.menu {}
namespace jp.co.lanvivia.physics.arrangement {}
namespace jp.co.lanvivia.physics.loader {}
namespace jp.co.lanvivia.physics.data.lifegohan {}
namespace jp.co.lanvivia.physics.common {}
namespace jp.co.lanvivia.physics.craft.definekey {}
namespace jp.co.zenvelia.physics.util {}
namespace jp.co.zenvelia.resman.web {}
namespace jp.co.zenvelia.utility {}
namespace jp.co.quaritix.util {}
